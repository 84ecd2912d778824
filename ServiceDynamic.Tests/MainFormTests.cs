/*
 * Drives MainForm's controls as a user would and checks its grid and message boxes against the
 * data that SoapHost.LoadData reads, with the form's service calls led to a local SoapHost by
 * StandIn. Each test opens the window, acts through the combo box, range boxes and buttons, and
 * compares the captions that MessageBoxes collected with the expected ones; an empty list means no
 * box appeared. The assembly attribute runs tests one at a time, because they share one host, the
 * process-wide default web proxy that StandIn.OpenWindow sets, and the Application.OpenForms list
 * that MessageBoxes closes boxes from.
 */
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ServiceHostStub;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ServiceDynamic.Tests
{
    public class MainFormTests
    {
        /// <summary>
        /// OnMouseLeave is protected, so reflection calls it to raise the control's MouseLeave
        /// without a real pointer.
        /// </summary>
        static void MouseLeave(Control control) =>
            typeof(Control).GetMethod("OnMouseLeave", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(control, new object[] { System.EventArgs.Empty });

        /// <summary>The grid shows parents (the data's rows, by key), each with its children through relation.</summary>
        static void AssertShows(MainForm form, string parent, string child, string relation, DataRow[] parents, string key, DataTable children)
        {
            // Passes only if the grid is bound to dsDynamic itself, with the parent table's name
            // as its DataMember.
            Assert.Same(form.dsDynamic, form.dataGridDyn.DataSource);
            Assert.Equal(parent, form.dataGridDyn.DataMember);
            var shown = form.dsDynamic.Tables[parent].Rows.Cast<DataRow>().ToList();
            // The parent rows must match the expected ones key for key and in the same order.
            Assert.Equal(parents.Select(row => row[key]), shown.Select(row => row[key]));
            var link = form.dsDynamic.Relations[relation];
            Assert.Equal(child, link.ChildTable.TableName);
            foreach (var row in shown)
                Assert.Equal(children.Select(key + " = " + row[key]).Length, row.GetChildRows(link).Length);
            // Given the per-parent counts above, equal totals mean the child table holds no row
            // outside the shown parents.
            Assert.Equal(shown.Sum(row => row.GetChildRows(link).Length), form.dsDynamic.Tables[child].Rows.Count);
        }

        static void CallService(MainForm form, string tables, string from, string to, params string[] boxes)
        {
            // The combo box item text picks the table pair; boxes lists the captions the click
            // must show, none for a clean call.
            form.comboBoxSelTables.SelectedItem = tables;
            form.textBoxLowRange.Text = from;
            form.textBoxHighRange.Text = to;
            Assert.Equal(boxes, MessageBoxes.Run(form.buttonCallSrvc.PerformClick));
        }

        [Fact]
        public void StartShowsCustomersOneToTenWithTheirOrders()
        {
            // On opening, the form is expected to call the service on its own and show customers 1
            // to 10 with their orders, without any box.
            var form = StandIn.OpenWindow(StandIn.Shared, out var boxes);
            Assert.Empty(boxes);
            var data = SoapHost.LoadData();
            AssertShows(form, "Customers", "Orders", "Orders", data.Tables["Customer"].Select("CustNum >= 1 AND CustNum <= 10", "CustNum"), "CustNum", data.Tables["Order"]);
            form.Dispose();
        }

        [Fact]
        public void CallServiceShowsThePairChosenForTheRange()
        {
            var form = StandIn.OpenWindow(StandIn.Shared, out _);
            var data = SoapHost.LoadData();
            CallService(form, "Order / OrderLine", "3", "6");
            // In dsDynamic this pair is named Orders and OrdersLines, related by "Order Lines",
            // with a two-field key on the lines.
            AssertShows(form, "Orders", "OrdersLines", "Order Lines", data.Tables["Order"].Select("Ordernum >= 3 AND Ordernum <= 6", "Ordernum"), "Ordernum", data.Tables["OrderLine"]);
            Assert.Equal(new[] { "Ordernum", "Linenum" }, form.dsDynamic.Tables["OrdersLines"].PrimaryKey.Select(column => column.ColumnName));
            // A non-numeric low bound gives an "Error detected" box, and the next valid call must
            // still replace the grid.
            CallService(form, "Customer / Order", "five", "12", "Error detected");
            CallService(form, "Customer / Order", "5", "12");
            AssertShows(form, "Customers", "Orders", "Orders", data.Tables["Customer"].Select("CustNum >= 5 AND CustNum <= 12", "CustNum"), "CustNum", data.Tables["Order"]);
            form.Dispose();
        }

        [Fact]
        public void ServiceTroubleShowsItsOwnBox()
        {
            var form = StandIn.OpenWindow(StandIn.Shared, out _);
            // Customers 20 to 30 are expected to give the "No data found matching selection" box.
            CallService(form, "Customer / Order", "20", "30", "No data found matching selection");
            form.Dispose();

            var data = SoapHost.LoadData();
            // Without an Order table, the host answers the start-up call with a fault; the form
            // should show a "Soap Message" box and keep the error text in dspMsg.
            data.Tables.Remove("Order");
            form = StandIn.OpenWindow(StandIn.Start(data), out var boxes);
            Assert.Equal(new[] { "Soap Message" }, boxes);
            Assert.Equal("Unknown table: Order", form.dspMsg);
            form.Dispose();

            var stopped = StandIn.Start(SoapHost.LoadData());
            // A host stopped before the window opens is expected to end in a "Communications
            // Error" box.
            stopped.Stop();
            StandIn.OpenWindow(stopped, out boxes).Dispose();
            Assert.Equal(new[] { "Communications Error" }, boxes);

            data = SoapHost.LoadData();
            // A duplicate of the first customer row in the data is expected to surface as an
            // "Unhandled Exception" box.
            data.Tables["Customer"].ImportRow(data.Tables["Customer"].Rows[0]);
            StandIn.OpenWindow(StandIn.Start(data), out boxes).Dispose();
            Assert.Equal(new[] { "Unhandled Exception" }, boxes);
        }

        [Fact]
        public void RangeFieldsAreCorrectedOnMouseLeave()
        {
            var form = StandIn.OpenWindow(StandIn.Shared, out _);
            // A low bound of -4 is raised to 1 without a box, and the high bound is left as it
            // was.
            form.textBoxLowRange.Text = "-4";
            form.textBoxHighRange.Text = "7";
            Assert.Empty(MessageBoxes.Run(() => MouseLeave(form.textBoxLowRange)));
            Assert.Equal("1", form.textBoxLowRange.Text);
            Assert.Equal("7", form.textBoxHighRange.Text);

            // A high bound under the low one is raised to it, so 3 becomes 5.
            form.textBoxLowRange.Text = "5";
            form.textBoxHighRange.Text = "3";
            MessageBoxes.Run(() => MouseLeave(form.textBoxHighRange));
            Assert.Equal("5", form.textBoxHighRange.Text);

            form.textBoxHighRange.Text = "ten";
            Assert.Equal(new[] { "Error detected" }, MessageBoxes.Run(() => MouseLeave(form.textBoxHighRange)));
            form.Dispose();
        }

        [Fact]
        public void DoneClosesTheWindow()
        {
            var form = StandIn.OpenWindow(StandIn.Shared, out _);
            // Done must both close and dispose the form, so no Dispose call follows.
            form.buttonDone.PerformClick();
            Assert.True(form.IsDisposed);
        }
    }
}
