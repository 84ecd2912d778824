/*
 * Calls each generated client proxy against the shared local SoapHost and compares its answers
 * with the rows of SoapHost.LoadData, so the expected values follow the data file. Proxies that
 * share operations but no common type are created by Activator in one theory and driven through
 * dynamic; where an out argument is an array of a proxy's own row type, Call invokes the method by
 * reflection instead. The order-session tests keep the call order the service insists on: connect,
 * create the data object, copy its id to the second proxy, fill, take the subset, then release the
 * object before its session. Faults are checked by the errorMessage text in the SOAP fault detail.
 */
extern alias DynSrvc;
extern alias Persist007;
extern alias Persist009;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.Services.Protocols;
using System.Xml;
using Persist009::WebSrvcPersist;
using Persist009::WebSrvcPersist.PersistSrvc;
using ServiceHostStub;
using Xunit;

namespace ServiceDynamic.Tests
{
    public class ProxyTests
    {
        /// <summary>
        /// Gives the text of each node on an XPath from the table element;
        /// "NewDataSet/Order/Ordernum" gives the order numbers in document order.
        /// </summary>
        static string[] Values(XmlElement table, string path) =>
            table.SelectNodes(path).Cast<XmlNode>().Select(node => node.InnerText).ToArray();

        /// <summary>
        /// local-name() matches FaultDetail and errorMessage whatever namespace they carry, without
        /// registering a prefix.
        /// </summary>
        static string ErrorMessage(SoapException fault) =>
            fault.Detail.SelectSingleNode("*[local-name()='FaultDetail']/*[local-name()='errorMessage']").InnerText;

        [Theory]
        [InlineData(typeof(ServiceDynamic.DynTableSrvc.DynSrvcService))]
        [InlineData(typeof(EmployeeLookup.no3.DynSrvcService))]
        [InlineData(typeof(DynSrvc::ServiceDynamic.DynSrvc.DynSrvcService))]
        public void DynRelatedTablesGivesTheRangeAndItsChildren(Type proxyType)
        {
            // dynamic lets one body call the same-named members of unrelated proxy types.
            dynamic proxy = Activator.CreateInstance(proxyType);
            proxy.Url = StandIn.Url(StandIn.Shared);
            XmlElement one, two;
            string relOne, relTwo;
            // Lower-case table and field names are expected to work, and relOne and relTwo come
            // back as sent.
            proxy.DynRelatedTables("order,orderline", "ordernum,linenum", "ordernum,ordernum", 7, 9, out one, out two, out relOne, out relTwo);

            var data = SoapHost.LoadData();
            Assert.Equal(new[] { "7", "8", "9" }, Values(one, "NewDataSet/Order/Ordernum"));
            // The child rows are expected sorted by Linenum, the second field of the keys
            // argument, with Ordernum as the next sort field.
            var lines = data.Tables["OrderLine"].Select("Ordernum >= 7 AND Ordernum <= 9", "Linenum, Ordernum");
            Assert.Equal(lines.Select(row => row["Ordernum"] + "/" + row["Linenum"]),
                two.SelectNodes("NewDataSet/OrderLine").Cast<XmlNode>().Select(row => row["Ordernum"].InnerText + "/" + row["Linenum"].InnerText));
            Assert.Equal(new[] { "ordernum", "ordernum" }, new[] { relOne, relTwo });

            // An unknown table must surface as a SoapException whose detail names that table.
            var fault = Assert.Throws<SoapException>(() =>
                proxy.DynRelatedTables("Customer,Invoice", "CustNum,InvNum", "CustNum,CustNum", 1, 2, out one, out two, out relOne, out relTwo));
            Assert.Equal("Unknown table: Invoice", ErrorMessage(fault));
        }

        /// <summary>
        /// Select finding no row makes [0] throw IndexOutOfRangeException, so only numbers present
        /// in the data may be passed.
        /// </summary>
        static DataRow Employee(DataSet data, int number) => data.Tables["Employee"].Select("EmpNum = " + number)[0];

        /// <summary>What FindEmpByNum should give for that number: last name, department name, work phone.</summary>
        static object[] FoundEmployee(DataSet data, int number)
        {
            var employee = Employee(data, number);
            // The department is found through the employee's DeptCode, quoted because the filter
            // compares it as text; the array's order matches FindEmpByNum's out parameters.
            return new[] { employee["LastName"], data.Tables["Department"].Select("DeptCode = '" + employee["DeptCode"] + "'")[0]["DeptName"], employee["WorkPhone"] };
        }

        /// <summary>
        /// Maps the department name to its code, then gives that department's employees sorted by
        /// EmpNum, as strings that compare with XML text and with ToString of proxy fields.
        /// </summary>
        static string[] DepartmentEmpNums(DataSet data, string name) =>
            data.Tables["Employee"].Select("DeptCode = '" + data.Tables["Department"].Select("DeptName = '" + name + "'")[0]["DeptCode"] + "'", "EmpNum")
                .Select(row => row["EmpNum"].ToString()).ToArray();

        /// <summary>Calls a proxy's method by reflection, so that its out arrays of the proxy's own row type come back in args.</summary>
        static object[] Call(object proxy, string method, params object[] args)
        {
            try {
                // MethodInfo.Invoke writes out parameter results back into args, so callers read
                // them by position; ListDeptEmp's array lands at index 1.
                proxy.GetType().GetMethod(method).Invoke(proxy, args);
                return args;
            } catch (TargetInvocationException e) {
                // Rethrowing the inner exception lets Assert.Throws<SoapException> see the fault
                // rather than the reflection wrapper.
                throw e.InnerException;
            }
        }

        [Theory]
        [InlineData(typeof(EmployeeLookup.EmpSrvc.EmployeeSrvcService))]
        [InlineData(typeof(EmployeeLookup.EmpSvc.EmployeeSrvcService))]
        public void EmployeeLookupFindsAnEmployeeAndListsADepartment(Type proxyType)
        {
            dynamic proxy = Activator.CreateInstance(proxyType);
            proxy.Url = StandIn.Url(StandIn.Shared);
            var data = SoapHost.LoadData();
            string lastName, deptName, workPhone;
            proxy.FindEmpByNum(4, out lastName, out deptName, out workPhone);
            Assert.Equal(FoundEmployee(data, 4), new[] { lastName, deptName, workPhone });

            // null fills the out slot; the array of the proxy's row type is read through Array and
            // dynamic.
            var staff = ((Array)Call(proxy, "ListDeptEmp", "Engineering", null)[1]).Cast<dynamic>().ToList();
            Assert.Equal(DepartmentEmpNums(data, "Engineering"), staff.Select(e => e.EmpNum.ToString()));
            Assert.Equal(staff.Select(e => (string)Employee(data, e.EmpNum)["FirstName"] + " " + Employee(data, e.EmpNum)["LastName"]),
                staff.Select(e => (string)e.firstname + " " + e.lastname));

            // Asks for number 99 and expects the fault "No employee has number 99" instead of
            // empty outs.
            var fault = Assert.Throws<SoapException>(() => { proxy.FindEmpByNum(99, out lastName, out deptName, out workPhone); });
            Assert.Equal("No employee has number 99", ErrorMessage(fault));
        }

        [Fact]
        public void DynamicEmployeeLookupGivesADepartmentTableAndFindsAnEmployee()
        {
            var proxy = new EmployeeLookup.EmpDynSrvc.EmpDynSrvcService { Url = StandIn.Url(StandIn.Shared) };
            var data = SoapHost.LoadData();
            // The name is sent in lower case and must still match the Sales department.
            proxy.DynDeptEmp("sales", out var table);
            Assert.Equal(DepartmentEmpNums(data, "Sales"), Values(table, "NewDataSet/Employee/EmpNum"));

            proxy.FindEmpByNum(8, out var lastName, out var deptName, out var workPhone);
            Assert.Equal(FoundEmployee(data, 8), new[] { lastName, deptName, workPhone });
        }

        /// <summary>Opens a session and a persistent data object, fills its master set and returns a subset of it.</summary>
        static object[] OrderSubset(dynamic session, dynamic orders, int masterFrom, int masterTo, int subsetFrom, int subsetTo)
        {
            // The chained assignment gives both proxies the same URL.
            session.Url = orders.Url = StandIn.Url(StandIn.Shared);
            session.Connect_PersistSrvc("tester", "", "");
            session.CreatePO_PersistentData();
            // The id is read only after CreatePO_PersistentData, the call that gives the session
            // proxy its PersistentDataIDValue.
            orders.PersistentDataIDValue = session.PersistentDataIDValue;
            orders.fillMaster(masterFrom, masterTo);
            // Positions: 0 is the relation fields, 1 and 2 the subset bounds, 3 the orders, 4 the
            // lines, and 5 and 6 the relation fields returned; the four nulls are the out slots.
            var subset = Call(orders, "returnSubset", "Ordernum,Ordernum", subsetFrom, subsetTo, null, null, null, null);
            orders.Release_PersistentData();
            session.Release_PersistSrvc();
            return subset;
        }

        [Fact]
        public void OrderSessionReturnsTheSubsetOfTheMasterSet()
        {
            // Master 5-15 and subset 1-8 overlap only in orders 5 to 8, which is what the subset
            // must hold.
            var subset = OrderSubset(new Persist007::WebSrvcPersist.PersistSrvc.PersistSrvcObj(), new Persist007::WebSrvcPersist.PersistSrvc.PersistentDataObj(), 5, 15, 1, 8);
            var orders = (Persist007::WebSrvcPersist.PersistSrvc.ttSubsetOrderRow[])subset[3];
            var lines = (Persist007::WebSrvcPersist.PersistSrvc.ttSubsetOLineRow[])subset[4];
            var data = SoapHost.LoadData();
            Assert.Equal(new[] { 5, 6, 7, 8 }, orders.Select(o => o.Ordernum));
            // Order 6, the second row, must keep its OrderDate through the round trip.
            Assert.Equal(data.Tables["Order"].Select("Ordernum = 6")[0]["OrderDate"], orders[1].OrderDate);
            Assert.Equal(data.Tables["OrderLine"].Select("Ordernum >= 5 AND Ordernum <= 8").Select(row => row["Ordernum"] + "/" + row["Linenum"] + " " + row["ExtendedPrice"]),
                lines.Select(l => l.Ordernum + "/" + l.Linenum + " " + l.ExtendedPrice));
            // Skip(5) leaves the two relation fields split from "Ordernum,Ordernum".
            Assert.Equal(new[] { "Ordernum", "Ordernum" }, subset.Skip(5));
        }

        [Fact]
        public void OrderSessionRowsBecomeReportDataSources()
        {
            // Master 10-25 with subset 20-30 leaves orders 20 to 25, whose 009 rows are then
            // wrapped in the report classes.
            var subset = OrderSubset(new PersistSrvcObj(), new PersistentDataObj(), 10, 25, 20, 30);
            var orders = ((ttSubsetOrderRow[])subset[3]).Select(o => new tableOneClass(o)).ToList();
            var lines = ((ttSubsetOLineRow[])subset[4]).Select(l => new tableTwoClass(l)).ToList();
            var data = SoapHost.LoadData();
            Assert.Equal(data.Tables["Order"].Select("Ordernum >= 20 AND Ordernum <= 25").Select(row => row["Ordernum"] + " " + row["CustNum"] + " " + row["Carrier"]),
                orders.Select(o => o.Ordernum + " " + o.CustNum + " " + o.Carrier));
            Assert.Equal(data.Tables["OrderLine"].Select("Ordernum >= 20 AND Ordernum <= 25").Select(row => row["Ordernum"] + "/" + row["Linenum"] + " " + row["Qty"] + " " + row["Price"]),
                lines.Select(l => l.Ordernum + "/" + l.Linenum + " " + l.Qty + " " + l.Price));
        }

        [Fact]
        public void OrderSessionRefusesMissingUnknownAndReleasedIds()
        {
            var url = StandIn.Url(StandIn.Shared);
            var session = new PersistSrvcObj { Url = url };
            var orders = new PersistentDataObj { Url = url };
            // Before any connection, neither proxy has an id to send, so both calls are refused by
            // header name.
            Assert.Equal("The PersistentDataID header is missing", ErrorMessage(Assert.Throws<SoapException>(() => orders.fillMaster(1, 5))));
            Assert.Equal("The PersistSrvcID header is missing", ErrorMessage(Assert.Throws<SoapException>(() => session.CreatePO_PersistentData())));

            // An id that was never issued is refused by its value, even for a release.
            orders.PersistentDataIDValue = new PersistentDataID { UUID = "no-such-object" };
            Assert.Equal("Unknown or released PersistentDataID: no-such-object", ErrorMessage(Assert.Throws<SoapException>(() => orders.Release_PersistentData())));

            session.Connect_PersistSrvc("tester", "", "");
            session.CreatePO_PersistentData();
            orders.PersistentDataIDValue = session.PersistentDataIDValue;
            // Once the object is released its id is refused, and once the session is released, the
            // session id is refused too.
            orders.Release_PersistentData();
            Assert.Contains("Unknown or released PersistentDataID", ErrorMessage(Assert.Throws<SoapException>(() => orders.fillMaster(1, 5))));
            session.Release_PersistSrvc();
            Assert.Contains("Unknown or released PersistSrvcID", ErrorMessage(Assert.Throws<SoapException>(() => session.CreatePO_PersistentData())));
        }

        [Fact]
        public void LoadXmlGivesAnEmptyDataSetFromTheXmlFolderThreeLevelsUp()
        {
            // Builds the Example program's start-up path from the test output folder, so that
            // three levels above it lies the Example project folder.
            var startup = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "Example", "bin", "Debug", "net48");
            var reports = new LoadXML(startup, "Reports.xsd", "ReportData").LoadTableSchema();
            Assert.Equal("ReportData", reports.DataSetName);
            Assert.Equal(new[] { "tableOne", "tableTwo" }, reports.Tables.Cast<DataTable>().Select(t => t.TableName));
            // The schema's column types come through: OrderDate is a DateTime column.
            Assert.Equal(typeof(DateTime), reports.Tables["tableOne"].Columns["OrderDate"].DataType);
            Assert.All(reports.Tables.Cast<DataTable>(), t => Assert.Empty(t.Rows));

            // ThrowsAny accepts any IOException subtype, such as FileNotFoundException.
            Assert.ThrowsAny<IOException>(() => new LoadXML(startup, "Missing.xsd", "ReportData").LoadTableSchema());
        }

        [Fact]
        public void StopAndGoIconsComeFromImages()
        {
            Assert.Equal(16, Persist009::Utility.stopngo.Stop().Width);
            Assert.Equal(16, Persist009::Utility.stopngo.Go().Width);
        }
    }
}
