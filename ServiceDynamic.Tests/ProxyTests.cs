extern alias DynSrvc;
using System;
using System.Linq;
using System.Web.Services.Protocols;
using System.Xml;
using ServiceHostStub;
using Xunit;

namespace ServiceDynamic.Tests
{
    public class ProxyTests
    {
        static string[] Values(XmlElement table, string path) =>
            table.SelectNodes(path).Cast<XmlNode>().Select(node => node.InnerText).ToArray();

        static string ErrorMessage(SoapException fault) =>
            fault.Detail.SelectSingleNode("*[local-name()='FaultDetail']/*[local-name()='errorMessage']").InnerText;

        [Theory]
        [InlineData(typeof(ServiceDynamic.DynTableSrvc.DynSrvcService))]
        [InlineData(typeof(EmployeeLookup.no3.DynSrvcService))]
        [InlineData(typeof(DynSrvc::ServiceDynamic.DynSrvc.DynSrvcService))]
        public void DynRelatedTablesGivesTheRangeAndItsChildren(Type proxyType)
        {
            dynamic proxy = Activator.CreateInstance(proxyType);
            proxy.Url = StandIn.Url(StandIn.Shared);
            XmlElement one, two;
            string relOne, relTwo;
            proxy.DynRelatedTables("order,orderline", "ordernum,linenum", "ordernum,ordernum", 7, 9, out one, out two, out relOne, out relTwo);

            var data = SoapHost.LoadData();
            Assert.Equal(new[] { "7", "8", "9" }, Values(one, "NewDataSet/Order/Ordernum"));
            var lines = data.Tables["OrderLine"].Select("Ordernum >= 7 AND Ordernum <= 9", "Linenum, Ordernum");
            Assert.Equal(lines.Select(row => row["Ordernum"] + "/" + row["Linenum"]),
                two.SelectNodes("NewDataSet/OrderLine").Cast<XmlNode>().Select(row => row["Ordernum"].InnerText + "/" + row["Linenum"].InnerText));
            Assert.Equal(new[] { "ordernum", "ordernum" }, new[] { relOne, relTwo });

            var fault = Assert.Throws<SoapException>(() =>
                proxy.DynRelatedTables("Customer,Invoice", "CustNum,InvNum", "CustNum,CustNum", 1, 2, out one, out two, out relOne, out relTwo));
            Assert.Equal("Unknown table: Invoice", ErrorMessage(fault));
        }
    }
}
