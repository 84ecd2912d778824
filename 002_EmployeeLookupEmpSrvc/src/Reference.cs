/*
 * Calls a remote employee SOAP service over HTTP with RPC-style encoding, offering two operations
 * both as blocking methods and as Begin/End asynchronous pairs. Each blocking method and its End
 * counterpart unpack the same positional result array into out parameters. The endpoint lives in
 * the inherited Url property, which the constructor sets.
 */
namespace EmployeeLookup.EmpSrvc {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Registering the row type lets the serializer read the array that ListDeptEmp returns.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="EmployeeSrvcObj", Namespace="urn:wsProvider:Emp")]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(ListDeptEmp_ttDeptEmpRow))]
    public class EmployeeSrvcService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        public EmployeeSrvcService() {
            // Callers can reassign Url before any call to reach a different endpoint.
            this.Url = "http://wsahost.example:8080/wsa/wsa1";
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:wsProvider:Emp:EmployeeSrvc", ResponseNamespace="urn:wsProvider:Emp:EmployeeSrvc")]
        public void FindEmpByNum(int piFindEmp, out string pLastName, out string pDeptName, out string pWorkPhone) {
            // Invoke blocks until the response arrives, and a SOAP fault is thrown as an
            // exception, so a failed call returns no values.
            object[] results = this.Invoke("FindEmpByNum", new object[] {
                        piFindEmp});
            // Result positions follow the response message order: index 0 is the last name, 1 the
            // department name and 2 the work phone.
            pLastName = ((string)(results[0]));
            pDeptName = ((string)(results[1]));
            pWorkPhone = ((string)(results[2]));
        }
        
        public System.IAsyncResult BeginFindEmpByNum(int piFindEmp, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("FindEmpByNum", new object[] {
                        piFindEmp}, callback, asyncState);
        }
        
        public void EndFindEmpByNum(System.IAsyncResult asyncResult, out string pLastName, out string pDeptName, out string pWorkPhone) {
            // asyncResult must come from BeginFindEmpByNum, and EndInvoke waits if the call is
            // still running.
            object[] results = this.EndInvoke(asyncResult);
            pLastName = ((string)(results[0]));
            pDeptName = ((string)(results[1]));
            pWorkPhone = ((string)(results[2]));
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:wsProvider:Emp:EmployeeSrvc", ResponseNamespace="urn:wsProvider:Emp:EmployeeSrvc")]
        public void ListDeptEmp(string pcDeptName, out ListDeptEmp_ttDeptEmpRow[] ttDeptEmp) {
            object[] results = this.Invoke("ListDeptEmp", new object[] {
                        pcDeptName});
            // The one result slot holds the whole row array, and the cast throws if the service
            // returns a different type.
            ttDeptEmp = ((ListDeptEmp_ttDeptEmpRow[])(results[0]));
        }
        
        public System.IAsyncResult BeginListDeptEmp(string pcDeptName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ListDeptEmp", new object[] {
                        pcDeptName}, callback, asyncState);
        }
        
        public void EndListDeptEmp(System.IAsyncResult asyncResult, out ListDeptEmp_ttDeptEmpRow[] ttDeptEmp) {
            object[] results = this.EndInvoke(asyncResult);
            ttDeptEmp = ((ListDeptEmp_ttDeptEmpRow[])(results[0]));
        }
    }
    
    /// <summary>
    /// The serializer uses these field names as written for the SOAP elements, so renaming a field
    /// changes what it reads and writes.
    /// </summary>
    [System.Xml.Serialization.SoapTypeAttribute("ListDeptEmp_ttDeptEmpRow", "urn:wsProvider:Emp:EmployeeSrvc")]
    public class ListDeptEmp_ttDeptEmpRow {
        
        public int EmpNum;
        
        public string firstname;
        
        public string lastname;
    }
}
