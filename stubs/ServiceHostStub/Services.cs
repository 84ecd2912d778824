// Stand-in for the SOAP service host that the proxies call (the real host can't be had here):
// its operations, each answer computed from the request and the data file.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;

namespace ServiceHostStub
{
    class Services
    {
        const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        const string EncodingNs = "http://schemas.xmlsoap.org/soap/encoding/";
        const string XsiNs = "http://www.w3.org/2001/XMLSchema-instance";
        const string EmpDynNs = "urn:wsProvider:EmpDyn:EmpDynSrvc";
        const string PersistNs = "urn:wsProvider:Persist:PersistSrvc";
        const string PersistentDataNs = "urn:wsProvider:Persist:PersistentData";
        static readonly string[] DynNamespaces = { "urn:progress:SOA03:Dyn:DynSrvc", "urn:SOA03:Dyn3:DynSrvc", "urn:wsProvider:Dyn:DynSrvc" };
        static readonly string[] EmpNamespaces = { "urn:wsProvider:Emp:EmployeeSrvc", "urn:progress:SOA03:Emp:EmployeeSrvc" };

        /// <summary>What an operation answers: its out parts in order, and the headers it sets.</summary>
        class Reply
        {
            public bool Encoded;
            public readonly List<KeyValuePair<string, object>> Parts = new List<KeyValuePair<string, object>>();
            public readonly List<KeyValuePair<XmlQualifiedName, string>> Headers = new List<KeyValuePair<XmlQualifiedName, string>>();

            public Reply Add(string name, object value)
            {
                Parts.Add(new KeyValuePair<string, object>(name, value is DBNull ? null : value));
                return this;
            }
        }

        readonly DataSet data;
        readonly Dictionary<string, Func<XmlElement, Reply>> operations = new Dictionary<string, Func<XmlElement, Reply>>();
        // Open sessions, each with the ids of its persistent data objects, and each object's master set of orders.
        readonly Dictionary<string, List<string>> sessions = new Dictionary<string, List<string>>();
        readonly Dictionary<string, List<DataRow>> masters = new Dictionary<string, List<DataRow>>();

        public Services(DataSet data)
        {
            this.data = data;
            foreach (var ns in DynNamespaces) operations[ns + " DynRelatedTables"] = DynRelatedTables;
            foreach (var ns in EmpNamespaces) {
                operations[ns + " FindEmpByNum"] = op => FindEmpByNum(op, new Reply { Encoded = true });
                operations[ns + " ListDeptEmp"] = ListDeptEmp;
            }
            operations[EmpDynNs + " DynDeptEmp"] = op => new Reply().Add("result", null).Add("hDeptEmp", Copy(Table("Employee"), DepartmentEmployees(Text(op, "pcDeptName"))));
            operations[EmpDynNs + " FindEmpByNum"] = op => FindEmpByNum(op, new Reply().Add("result", null));
            operations[PersistNs + " Connect_PersistSrvc"] = Connect;
            operations[PersistNs + " CreatePO_PersistentData"] = CreatePersistentData;
            operations[PersistNs + " Release_PersistSrvc"] = ReleaseSession;
            operations[PersistentDataNs + " fillMaster"] = FillMaster;
            operations[PersistentDataNs + " returnSubset"] = ReturnSubset;
            operations[PersistentDataNs + " Release_PersistentData"] = ReleasePersistentData;
        }

        /// <summary>Answers a request envelope with a response envelope, or with a fault when the call fails.</summary>
        public string Answer(XmlDocument request, out bool fault)
        {
            var op = request.GetElementsByTagName("Body", SoapNs)[0]?.ChildNodes.OfType<XmlElement>().FirstOrDefault();
            lock (sessions) {
                try {
                    if (op == null || !operations.TryGetValue(op.NamespaceURI + " " + op.LocalName, out var operation))
                        throw new InvalidOperationException("Unknown operation: " + op?.LocalName + " in " + op?.NamespaceURI);
                    var reply = operation(op);
                    fault = false;
                    return Envelope(w => Write(w, op, reply));
                } catch (Exception e) {
                    fault = true;
                    return Envelope(w => WriteFault(w, e.Message));
                }
            }
        }

        Reply DynRelatedTables(XmlElement op)
        {
            var sources = Text(op, "pcSources").Split(',');
            var keys = Text(op, "pcKeys").Split(',');
            var relations = Text(op, "pcRelations").Split(',');
            DataTable parent = Table(sources[0]), child = Table(sources[1]);
            DataColumn childKey = Column(child, keys[1]), parentField = Column(parent, relations[0]), childField = Column(child, relations[1]);
            var parents = Between(parent.Rows.Cast<DataRow>(), Column(parent, keys[0]), Number(op, "piGE"), Number(op, "piLE")).ToList();
            var links = new HashSet<object>(parents.Select(row => row[parentField]));
            var children = child.Rows.Cast<DataRow>().Where(row => links.Contains(row[childField])).OrderBy(row => row[childKey]);
            return new Reply().Add("result", null).Add("hTableOne", Copy(parent, parents)).Add("hTableTwo", Copy(child, children))
                .Add("pcRelOne", relations[0]).Add("pcRelTwo", relations[1]);
        }

        Reply FindEmpByNum(XmlElement op, Reply reply)
        {
            int number = Number(op, "piFindEmp");
            var employee = Table("Employee").Rows.Cast<DataRow>().FirstOrDefault(row => (int)row["EmpNum"] == number)
                ?? throw new ArgumentException("No employee has number " + number);
            var department = Table("Department").Rows.Cast<DataRow>().FirstOrDefault(row => row["DeptCode"].Equals(employee["DeptCode"]));
            return reply.Add("pLastName", employee["LastName"]).Add("pDeptName", department?["DeptName"]).Add("pWorkPhone", employee["WorkPhone"]);
        }

        Reply ListDeptEmp(XmlElement op) =>
            new Reply { Encoded = true }.Add("ttDeptEmp", Select("ListDeptEmp_ttDeptEmpRow", DepartmentEmployees(Text(op, "pcDeptName")), "EmpNum", "firstname", "lastname"));

        IEnumerable<DataRow> DepartmentEmployees(string name)
        {
            var codes = new HashSet<object>(Table("Department").Rows.Cast<DataRow>()
                .Where(row => string.Equals((string)row["DeptName"], name, StringComparison.OrdinalIgnoreCase)).Select(row => row["DeptCode"]));
            return Table("Employee").Rows.Cast<DataRow>().Where(row => codes.Contains(row["DeptCode"])).OrderBy(row => (int)row["EmpNum"]);
        }

        Reply Connect(XmlElement op)
        {
            var session = Guid.NewGuid().ToString();
            sessions[session] = new List<string>();
            return Header(new Reply { Encoded = true }, "PersistSrvcID", PersistNs, session);
        }

        Reply CreatePersistentData(XmlElement op)
        {
            var id = Guid.NewGuid().ToString();
            sessions[Live(sessions, op, "PersistSrvcID")].Add(id);
            masters[id] = new List<DataRow>();
            return Header(new Reply { Encoded = true }, "PersistentDataID", PersistentDataNs, id);
        }

        Reply FillMaster(XmlElement op)
        {
            var id = Live(masters, op, "PersistentDataID");
            var orders = Table("Order");
            masters[id] = Between(orders.Rows.Cast<DataRow>(), Column(orders, "Ordernum"), Number(op, "piGE"), Number(op, "piLE")).ToList();
            return new Reply { Encoded = true };
        }

        Reply ReturnSubset(XmlElement op)
        {
            var id = Live(masters, op, "PersistentDataID");
            var orders = Between(masters[id], Column(Table("Order"), "Ordernum"), Number(op, "piSubGE"), Number(op, "piSubLE")).ToList();
            var numbers = new HashSet<object>(orders.Select(row => row["Ordernum"]));
            var lines = Table("OrderLine").Rows.Cast<DataRow>().Where(row => numbers.Contains(row["Ordernum"]))
                .OrderBy(row => (int)row["Ordernum"]).ThenBy(row => (int)row["Linenum"]);
            var relate = Text(op, "pcRelate").Split(',');
            return new Reply { Encoded = true }
                .Add("ttSubsetOrder", Select("ttSubsetOrderRow", orders, ColumnNames(Table("Order"))))
                .Add("ttSubsetOLine", Select("ttSubsetOLineRow", lines, ColumnNames(Table("OrderLine"))))
                .Add("pcRelOne", relate[0]).Add("pcRelTwo", relate.Length > 1 ? relate[1] : null);
        }

        Reply ReleasePersistentData(XmlElement op)
        {
            var id = Live(masters, op, "PersistentDataID");
            masters.Remove(id);
            foreach (var objects in sessions.Values) objects.Remove(id);
            return new Reply { Encoded = true };
        }

        Reply ReleaseSession(XmlElement op)
        {
            var session = Live(sessions, op, "PersistSrvcID");
            foreach (var id in sessions[session]) masters.Remove(id);
            sessions.Remove(session);
            return new Reply { Encoded = true };
        }

        static Reply Header(Reply reply, string name, string ns, string id)
        {
            reply.Headers.Add(new KeyValuePair<XmlQualifiedName, string>(new XmlQualifiedName(name, ns), id));
            return reply;
        }

        /// <summary>The id that the request's header of that name carries, when it names a live session or object.</summary>
        static string Live<T>(Dictionary<string, T> live, XmlElement op, string header)
        {
            var id = op.OwnerDocument.GetElementsByTagName("Header", SoapNs).OfType<XmlElement>().SelectMany(h => h.ChildNodes.OfType<XmlElement>())
                .FirstOrDefault(h => h.LocalName == header)?.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == "UUID")?.InnerText;
            if (id == null) throw new ArgumentException("The " + header + " header is missing");
            if (!live.ContainsKey(id)) throw new ArgumentException("Unknown or released " + header + ": " + id);
            return id;
        }

        static string Text(XmlElement op, string name) =>
            op.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == name)?.InnerText
            ?? throw new ArgumentException("The parameter " + name + " is missing");

        static int Number(XmlElement op, string name) => int.Parse(Text(op, name), CultureInfo.InvariantCulture);

        DataTable Table(string name) =>
            data.Tables.Cast<DataTable>().FirstOrDefault(t => string.Equals(t.TableName, name.Trim(), StringComparison.OrdinalIgnoreCase))
            ?? throw new ArgumentException("Unknown table: " + name);

        static DataColumn Column(DataTable table, string name) =>
            table.Columns.Cast<DataColumn>().FirstOrDefault(c => string.Equals(c.ColumnName, name.Trim(), StringComparison.OrdinalIgnoreCase))
            ?? throw new ArgumentException("Unknown field: " + table.TableName + "." + name);

        static string[] ColumnNames(DataTable table) => table.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray();

        /// <summary>The rows whose value of column lies between low and high inclusive, by that value.</summary>
        static IEnumerable<DataRow> Between(IEnumerable<DataRow> rows, DataColumn column, int low, int high) =>
            rows.Where(row => !(row[column] is DBNull) && Convert.ToDecimal(row[column]) >= low && Convert.ToDecimal(row[column]) <= high)
                .OrderBy(row => Convert.ToDecimal(row[column]));

        /// <summary>A table of the same name and typed columns, holding these rows.</summary>
        static DataTable Copy(DataTable table, IEnumerable<DataRow> rows)
        {
            var copy = table.Clone();
            foreach (var row in rows) copy.ImportRow(row);
            return copy;
        }

        /// <summary>Rows of an encoded array of type name, with these fields in this order.</summary>
        static DataTable Select(string name, IEnumerable<DataRow> rows, params string[] fields)
        {
            var table = new DataTable(name);
            foreach (var field in fields) table.Columns.Add(field, typeof(object));
            foreach (var row in rows) table.Rows.Add(fields.Select(f => row[Column(row.Table, f)]).ToArray());
            return table;
        }

        static string Envelope(Action<XmlWriter> content)
        {
            var text = new StringWriter();
            using (var w = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true })) {
                w.WriteStartElement("soap", "Envelope", SoapNs);
                w.WriteAttributeString("xmlns", "xsi", null, XsiNs);
                w.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
                w.WriteAttributeString("xmlns", "soapenc", null, EncodingNs);
                content(w);
                w.WriteEndElement();
            }
            return text.ToString();
        }

        static void Write(XmlWriter w, XmlElement op, Reply reply)
        {
            if (reply.Headers.Count > 0) {
                w.WriteStartElement("soap", "Header", SoapNs);
                foreach (var header in reply.Headers) {
                    w.WriteStartElement("h", header.Key.Name, header.Key.Namespace);
                    WritePart(w, op.NamespaceURI, "UUID", header.Value, reply.Encoded);
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            }
            w.WriteStartElement("soap", "Body", SoapNs);
            if (reply.Encoded) w.WriteAttributeString("soap", "encodingStyle", SoapNs, EncodingNs);
            w.WriteStartElement("tns", op.LocalName + "Response", op.NamespaceURI);
            foreach (var part in reply.Parts) WritePart(w, op.NamespaceURI, part.Key, part.Value, reply.Encoded);
            w.WriteEndElement();
            w.WriteEndElement();
        }

        /// <summary>A part: literal parts in the operation's namespace, encoded ones unqualified and typed.</summary>
        static void WritePart(XmlWriter w, string ns, string name, object value, bool encoded)
        {
            w.WriteStartElement(name, encoded ? "" : ns);
            if (value == null) {
                w.WriteAttributeString("xsi", "nil", XsiNs, "true");
            } else if (value is DataTable table && encoded) {
                w.WriteAttributeString("xsi", "type", XsiNs, "soapenc:Array");
                w.WriteAttributeString("soapenc", "arrayType", EncodingNs, "tns:" + table.TableName + "[" + table.Rows.Count + "]");
                foreach (DataRow row in table.Rows) {
                    w.WriteStartElement("Item");
                    w.WriteAttributeString("xsi", "type", XsiNs, "tns:" + table.TableName);
                    foreach (DataColumn column in table.Columns) WritePart(w, ns, column.ColumnName, row[column] is DBNull ? null : row[column], true);
                    w.WriteEndElement();
                }
            } else if (value is DataTable rows) {
                // One element holding the schema of a DataSet with just this table, then the DataSet's
                // data element: the proxies hand on the part's first child, the client reads both from it.
                new DataSet().Tables.Add(rows);
                w.WriteStartElement("DataSet", "");
                var doc = new XmlDocument();
                doc.LoadXml(rows.DataSet.GetXmlSchema());
                doc.DocumentElement.WriteTo(w);
                doc.LoadXml(rows.DataSet.GetXml());
                doc.DocumentElement.WriteTo(w);
                w.WriteEndElement();
            } else {
                if (encoded) w.WriteAttributeString("xsi", "type", XsiNs, XsdType(value));
                w.WriteString(value is DateTime date ? date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture));
            }
            w.WriteEndElement();
        }

        static string XsdType(object value) =>
            value is int ? "xsd:int" : value is decimal ? "xsd:decimal" : value is DateTime ? "xsd:date" : "xsd:string";

        static void WriteFault(XmlWriter w, string message)
        {
            w.WriteStartElement("soap", "Body", SoapNs);
            w.WriteStartElement("soap", "Fault", SoapNs);
            w.WriteElementString("faultcode", "", "soap:Server");
            w.WriteElementString("faultstring", "", message);
            w.WriteStartElement("detail", "");
            w.WriteStartElement("FaultDetail", "urn:soap-fault:details");
            w.WriteElementString("requestID", "urn:soap-fault:details", Guid.NewGuid().ToString());
            w.WriteElementString("errorMessage", "urn:soap-fault:details", message);
            w.WriteEndElement();
            w.WriteEndElement();
            w.WriteEndElement();
            w.WriteEndElement();
        }
    }
}
