/*
 * Carries one device session and sends each SOAP 1.1 request over HTTP. Call builds an envelope
 * whose body element is named after the operation and adds the arguments as ready XElements or as
 * XmlSerializer output. It then posts the envelope synchronously to m_EndPoint and maps transport,
 * parse and fault outcomes to eReturnCode values. On success it deserializes the first child of
 * the opResponse element into the caller's output. SoapInterface.Connect sets the session fields,
 * and they must be in place before any other request.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace DRADEVIO.OpenApiSDKv3.Inner
{
    //----------------------------------------------------------------
    // <summary>
    // 機器とのSOAPセッション。全SoapInterfaceがCallで要求を送信する。
    // </summary>
    //----------------------------------------------------------------
    public class SoapInnerBase
    {
        private static readonly XNamespace SOAP_ENV = "http://schemas.xmlsoap.org/soap/envelope/";

        public Uri m_EndPoint = null;
        public int m_TimeOut = 0;       // 秒 (0 = 既定)
        public object m_OapVersion = null;
        public string LastOapError_FaultRequest = "";
        public string LastOapError_ErrorDetails = "";

        //----------------------------------------------------------------
        // <summary>
        // 要求opを送信し、応答をoutputへ展開する。
        // args: 構造体はXmlSerializerの要素、XElementはそのまま送る。
        // </summary>
        //----------------------------------------------------------------
        public int Call<T>(string op, ref T output, params object[] args)
        {
            LastOapError_FaultRequest = "";
            LastOapError_ErrorDetails = "";

            // The element name is op with no namespace, for example Login; the SOAPAction header
            // repeats the same name.
            XElement request = new XElement(op);
            foreach (object arg in args)
            {
                if (arg is XElement)
                {
                    request.Add(arg);
                    continue;
                }
                XDocument doc = new XDocument();
                using (XmlWriter w = doc.CreateWriter())
                {
                    new XmlSerializer(arg.GetType()).Serialize(w, arg);
                }
                // XmlSerializer adds xsi and xsd namespace declarations to the root. Removing them
                // keeps each argument a bare element named after its type, such as cLoginInf.
                doc.Root.Attributes().Where(a => a.IsNamespaceDeclaration).Remove();
                request.Add(doc.Root);
            }
            // Only the envelope and body use the SOAP namespace, declared with prefix s.
            // DisableFormatting sends the XML without added whitespace.
            string body = new XElement(SOAP_ENV + "Envelope", new XAttribute(XNamespace.Xmlns + "s", SOAP_ENV),
                                       new XElement(SOAP_ENV + "Body", request)).ToString(SaveOptions.DisableFormatting);

            XDocument answer;
            try
            {
                // A new HttpClient is created for every call, so requests share no connection
                // state.
                using (HttpClient client = new HttpClient())
                {
                    if (m_TimeOut > 0)
                    {
                        client.Timeout = TimeSpan.FromSeconds(m_TimeOut);
                    }
                    HttpRequestMessage msg = new HttpRequestMessage(HttpMethod.Post, m_EndPoint);
                    msg.Content = new StringContent(body, Encoding.UTF8, "text/xml");
                    msg.Headers.Add("SOAPAction", op);
                    using (HttpResponseMessage rsp = client.Send(msg))
                    {
                        // The body is parsed whatever the HTTP status, so a fault sent with an
                        // error status still reaches the fault check below.
                        answer = XDocument.Load(rsp.Content.ReadAsStream());
                    }
                }
            }
            catch (TaskCanceledException)
            {
                // HttpClient signals an elapsed Timeout with TaskCanceledException.
                return (int)eReturnCode.eReturnCode_ER_TIMEOUT;
            }
            catch (HttpRequestException)
            {
                return (int)eReturnCode.eReturnCode_ER_SERVER_COMMUNICATION;
            }
            catch (XmlException)
            {
                return (int)eReturnCode.eReturnCode_ER_DECODE;
            }

            XElement bodyElem = answer.Root.Element(SOAP_ENV + "Body");
            XElement fault = bodyElem == null ? null : bodyElem.Element(SOAP_ENV + "Fault");
            if (fault != null)
            {
                LastOapError_FaultRequest = op;
                LastOapError_ErrorDetails = (string)fault.Element("detail") ?? "";
                eReturnCode code;
                // A faultstring such as ER_TIMEOUT maps to eReturnCode_ER_TIMEOUT, which is -7. A
                // missing or unmatched faultstring gives ER_SOAP_UNEXPECTED, -6.
                if (Enum.TryParse("eReturnCode_" + (string)fault.Element("faultstring"), out code))
                {
                    return (int)code;
                }
                return (int)eReturnCode.eReturnCode_ER_SOAP_UNEXPECTED;
            }
            XElement response = bodyElem == null ? null : bodyElem.Element(op + "Response");
            if (response == null)
            {
                return (int)eReturnCode.eReturnCode_ER_DECODE;
            }
            // Only the first child is decoded. If there is none, output keeps the value the caller
            // passed and the call counts as OK.
            XElement result = response.Elements().FirstOrDefault();
            if (result == null)
            {
                return (int)eReturnCode.eReturnCode_OK;
            }
            // The child must be named after T, for example cGetDeviceGeneralOPData. In the
            // no-output overload T is object, so a child is accepted only if it is named Object.
            if (result.Name != typeof(T).Name)
            {
                return (int)eReturnCode.eReturnCode_ER_RSP_FORMAT;
            }

            // 未知の要素を含む応答は、読めた部分のみ返す
            bool unknown = false;
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            // Unknown elements do not stop deserialization: output still receives what was read,
            // but the result becomes ER_RSP_FORMAT.
            serializer.UnknownElement += (s, e) => unknown = true;
            try
            {
                output = (T)serializer.Deserialize(result.CreateReader());
            }
            catch (InvalidOperationException)
            {
                // XmlSerializer reports content it cannot convert to a field's type with
                // InvalidOperationException.
                return (int)eReturnCode.eReturnCode_ER_DECODE;
            }
            return unknown ? (int)eReturnCode.eReturnCode_ER_RSP_FORMAT : (int)eReturnCode.eReturnCode_OK;
        }

        //----------------------------------------------------------------
        // <summary>出力の無い要求</summary>
        //----------------------------------------------------------------
        public int Call(string op, params object[] args)
        {
            object none = null;
            return Call(op, ref none, args);
        }
    }
}
