using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ServiceDynamic.Tests
{
    public class MainFormTests
    {
        static void MouseLeave(Control control) =>
            typeof(Control).GetMethod("OnMouseLeave", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(control, new object[] { System.EventArgs.Empty });

        [Fact]
        public void RangeFieldsAreCorrectedOnMouseLeave()
        {
            var form = new MainForm();
            MessageBoxes.Run(form.Show);
            form.textBoxLowRange.Text = "-4";
            form.textBoxHighRange.Text = "7";
            Assert.Empty(MessageBoxes.Run(() => MouseLeave(form.textBoxLowRange)));
            Assert.Equal("1", form.textBoxLowRange.Text);
            Assert.Equal("7", form.textBoxHighRange.Text);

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
            var form = new MainForm();
            MessageBoxes.Run(form.Show);
            form.buttonDone.PerformClick();
            Assert.True(form.IsDisposed);
        }
    }
}
