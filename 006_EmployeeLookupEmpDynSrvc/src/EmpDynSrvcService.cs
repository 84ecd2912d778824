#pragma warning disable 1591

namespace EmployeeLookup.EmpDynSrvc {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.Xml;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="EmpDynSrvcObj", Namespace="urn:wsProvider:EmpDyn")]
    public class EmpDynSrvcService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public EmpDynSrvcService() {
            // Default endpoint for every call; callers can assign Url after construction to target
            // another host.
            this.Url = "http://wshost.example:8080/wsa/wsa1";
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:wsProvider:EmpDyn:EmpDynSrvc", ResponseNamespace="urn:wsProvider:EmpDyn:EmpDynSrvc", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result", IsNullable=true)]
        public string DynDeptEmp([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string pcDeptName, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] out System.Xml.XmlElement hDeptEmp) {
            // Invoke serializes the single argument into a wrapped, literal request element. It
            // then blocks until the response is parsed, so faults and transport errors surface
            // here as exceptions.
            object[] results = this.Invoke("DynDeptEmp", new object[] {
                        pcDeptName});
            // Because the element is declared nullable, an absent or nil hDeptEmp arrives as null
            // rather than failing.
            hDeptEmp = ((System.Xml.XmlElement)(results[1]));
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginDynDeptEmp(string pcDeptName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DynDeptEmp", new object[] {
                        pcDeptName}, callback, asyncState);
        }
        
        /// <summary>
        /// Pass the IAsyncResult returned by BeginDynDeptEmp. EndInvoke waits if the call is still
        /// running, and the unpacking matches the synchronous version.
        /// </summary>
        public string EndDynDeptEmp(System.IAsyncResult asyncResult, out System.Xml.XmlElement hDeptEmp) {
            object[] results = this.EndInvoke(asyncResult);
            hDeptEmp = ((System.Xml.XmlElement)(results[1]));
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:wsProvider:EmpDyn:EmpDynSrvc", ResponseNamespace="urn:wsProvider:EmpDyn:EmpDynSrvc", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result", IsNullable=true)]
        public string FindEmpByNum(int piFindEmp, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] out string pLastName, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] out string pDeptName, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] out string pWorkPhone) {
            // For example, the lookup call yields results[0] as the result, results[1] as the last
            // name, results[2] as the department, and results[3] as the work phone.
            object[] results = this.Invoke("FindEmpByNum", new object[] {
                        piFindEmp});
            pLastName = ((string)(results[1]));
            pDeptName = ((string)(results[2]));
            pWorkPhone = ((string)(results[3]));
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginFindEmpByNum(int piFindEmp, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("FindEmpByNum", new object[] {
                        piFindEmp}, callback, asyncState);
        }
        
        /// <summary>
        /// Requires the IAsyncResult from BeginFindEmpByNum. The same index layout as FindEmpByNum
        /// applies.
        /// </summary>
        public string EndFindEmpByNum(System.IAsyncResult asyncResult, out string pLastName, out string pDeptName, out string pWorkPhone) {
            object[] results = this.EndInvoke(asyncResult);
            pLastName = ((string)(results[1]));
            pDeptName = ((string)(results[2]));
            pWorkPhone = ((string)(results[3]));
            return ((string)(results[0]));
        }
    }
}

#pragma warning restore 1591
