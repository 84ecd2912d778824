// The example of the client libraries: calls each of them against the service at the URL given.
extern alias Persist007;
extern alias Persist009;
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Persist009::WebSrvcPersist;
using Persist009::WebSrvcPersist.PersistSrvc;

namespace Example
{
    static class Program
    {
        static void Main(string[] args)
        {
            // The first argument, when given, is the service URL for every proxy below; without
            // it, every call goes to port 8080 on the loopback address.
            string url = args.Length > 0 ? args[0] : "http://127.0.0.1:8080/wsa/wsa1";
            // These outs are shared: each call below overwrites one, two, relOne and relTwo, or
            // the three employee fields, just before they are printed.
            XmlElement one, two;
            string relOne, relTwo, lastName, deptName, workPhone;

            // Dynamic related tables through 001, 003 and 004
            new ServiceDynamic.DynTableSrvc.DynSrvcService { Url = url }
                .DynRelatedTables("Customer,Order", "CustNum,OrderNum", "CustNum,CustNum", 1, 3, out one, out two, out relOne, out relTwo);
            // The call above passes, in order: the two tables, each table's key field, the parent
            // and child fields that relate them, and the low and high parent keys. ProxyTests
            // expects 7 and 9 to give orders 7, 8 and 9, so both ends are included.
            PrintTables("001 DynRelatedTables Customer/Order 1-3", one, two, relOne, relTwo);
            // The no3 proxy takes the same parameters, here the Order/OrderLine pair for orders 4
            // to 6.
            new EmployeeLookup.no3.DynSrvcService { Url = url }
                .DynRelatedTables("Order,OrderLine", "OrderNum,LineNum", "OrderNum,OrderNum", 4, 6, out one, out two, out relOne, out relTwo);
            PrintTables("003 DynRelatedTables Order/OrderLine 4-6", one, two, relOne, relTwo);
            new ServiceDynamic.DynSrvc.DynSrvcService { Url = url }
                .DynRelatedTables("Customer,Order", "CustNum,OrderNum", "CustNum,CustNum", 8, 12, out one, out two, out relOne, out relTwo);
            PrintTables("004 DynRelatedTables Customer/Order 8-12", one, two, relOne, relTwo);

            // Employee lookup through 002 and 005
            var empSrvc = new EmployeeLookup.EmpSrvc.EmployeeSrvcService { Url = url };
            // FindEmpByNum gives its three answers only through out parameters; ProxyTests expects
            // an unknown number such as 99 to raise a SoapException instead.
            empSrvc.FindEmpByNum(2, out lastName, out deptName, out workPhone);
            Console.WriteLine("002 FindEmpByNum 2: " + lastName + ", " + deptName + ", " + workPhone);
            // ListDeptEmp hands back an array of the proxy's own row type, whose fields are named
            // EmpNum, firstname and lastname as written here.
            empSrvc.ListDeptEmp("Sales", out var salesStaff);
            Console.WriteLine("002 ListDeptEmp Sales: " + string.Join("; ", salesStaff.Select(e => e.EmpNum + " " + e.firstname + " " + e.lastname)));
            // EmpSvc is a second proxy class with the same two operations, so the same pair of
            // calls repeats against it.
            var empSvc = new EmployeeLookup.EmpSvc.EmployeeSrvcService { Url = url };
            empSvc.FindEmpByNum(5, out lastName, out deptName, out workPhone);
            Console.WriteLine("005 FindEmpByNum 5: " + lastName + ", " + deptName + ", " + workPhone);
            empSvc.ListDeptEmp("Accounting", out var accountants);
            Console.WriteLine("005 ListDeptEmp Accounting: " + string.Join("; ", accountants.Select(e => e.EmpNum + " " + e.firstname + " " + e.lastname)));

            // Dynamic employee lookup through 006
            var empDyn = new EmployeeLookup.EmpDynSrvc.EmpDynSrvcService { Url = url };
            empDyn.DynDeptEmp("Engineering", out var engineers);
            Console.WriteLine("006 DynDeptEmp Engineering: " + string.Join("; ", engineers.SelectNodes("*/Employee").Cast<XmlNode>().Select(e => e["EmpNum"].InnerText + " " + e["LastName"].InnerText)));
            empDyn.FindEmpByNum(7, out lastName, out deptName, out workPhone);
            Console.WriteLine("006 FindEmpByNum 7: " + lastName + ", " + deptName + ", " + workPhone);

            // The order session through 007
            var session007 = new Persist007::WebSrvcPersist.PersistSrvc.PersistSrvcObj { Url = url };
            // Connect_PersistSrvc has to come before CreatePO_PersistentData: ProxyTests expects
            // an unconnected session proxy to be refused with "The PersistSrvcID header is
            // missing".
            session007.Connect_PersistSrvc("example", "", "");
            session007.CreatePO_PersistentData();
            // The data object has its own proxy, which must carry the PersistentDataIDValue that
            // the session proxy holds after CreatePO_PersistentData; only then do fillMaster and
            // returnSubset reach that object.
            var data007 = new Persist007::WebSrvcPersist.PersistSrvc.PersistentDataObj { Url = url, PersistentDataIDValue = session007.PersistentDataIDValue };
            // fillMaster fixes the master set to orders 1 to 20. returnSubset then picks orders 2
            // to 4 of that set, with their lines and the two relation fields split from its first
            // argument.
            data007.fillMaster(1, 20);
            data007.returnSubset("Ordernum,Ordernum", 2, 4, out var orders007, out var lines007, out relOne, out relTwo);
            Console.WriteLine("007 returnSubset 2-4 of 1-20: orders " + string.Join(",", orders007.Select(o => o.Ordernum)) + ", " + lines007.Length + " lines, relation " + relOne + "-" + relTwo);
            // The data object is released before its session; ProxyTests expects either id to be
            // refused as unknown or released afterwards.
            data007.Release_PersistentData();
            session007.Release_PersistSrvc();

            // The order session through 009, its rows as report data sources
            var session = new PersistSrvcObj { Url = url };
            session.Connect_PersistSrvc("example", "", "");
            session.CreatePO_PersistentData();
            var data = new PersistentDataObj { Url = url, PersistentDataIDValue = session.PersistentDataIDValue };
            data.fillMaster(10, 25);
            // ProxyTests expects master 10-25 with subset 20-30 to give orders 20 to 25, so here
            // only orders 10, 11 and 12 come back.
            data.returnSubset("Ordernum,Ordernum", 1, 12, out var orders, out var lines, out relOne, out relTwo);
            // Each generated row is wrapped in tableOneClass or tableTwoClass, whose properties
            // the lines below read.
            var reportOne = orders.Select(o => new tableOneClass(o)).ToList();
            var reportTwo = lines.Select(l => new tableTwoClass(l)).ToList();
            // The fixed yyyy-MM-dd format prints year, month and day in that order whatever the
            // machine's short date pattern.
            Console.WriteLine("009 returnSubset 1-12 of 10-25: orders " + string.Join(",", reportOne.Select(o => o.Ordernum + " (" + o.OrderDate.ToString("yyyy-MM-dd") + ")")));
            Console.WriteLine("009 lines: " + string.Join(",", reportTwo.Select(l => l.Ordernum + "/" + l.Linenum + " " + l.ExtendedPrice)));
            data.Release_PersistentData();
            session.Release_PersistSrvc();

            // The report tables' empty DataSet from the XML folder three levels above the start-up path
            var reportSchema = new LoadXML(Application.StartupPath, "Reports.xsd", "ReportData").LoadTableSchema();
            // LoadTableSchema gives the ReportData DataSet with tables and columns but, as
            // ProxyTests expects, no rows, so only the column counts are worth printing.
            Console.WriteLine("LoadXML: " + reportSchema.DataSetName + " with " + string.Join(", ", reportSchema.Tables.Cast<System.Data.DataTable>().Select(t => t.TableName + " (" + t.Columns.Count + " columns)")));

            // The stop and go icons
            Console.WriteLine("stopngo: Stop " + Persist009::Utility.stopngo.Stop().Size + ", Go " + Persist009::Utility.stopngo.Go().Size);
        }

        static void PrintTables(string call, XmlElement one, XmlElement two, string relOne, string relTwo)
        {
            // Prints both tables' row counts and the two relation fields the call gave back.
            Console.WriteLine(call + ": " + Rows(one) + " and " + Rows(two) + ", related by " + relOne + "-" + relTwo);
        }

        /// <summary>
        /// Counts rows as the children of the element's second child node; for example, a data
        /// element with four row elements gives "4 … rows".
        /// </summary>
        static string Rows(XmlElement table) =>
            table.ChildNodes[1].ChildNodes.Count + " " + table.ChildNodes[0].SelectSingleNode("//*[local-name()='choice']/*").Attributes["name"].Value + " rows";
    }
}
