/*
 * Defines a registered window message for a host window, plus a job item that makes an interactive
 * job wait at its end. Wait carries a single setting, the delay before the first close request.
 * InputXMLContainer prepends it to the base input element as a FirstWaitTime parameter, and Load
 * reads it back by the same name.
 */
using System;
using System.Activities;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.ComponentModel;
using System.Xml.XPath;
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    public static class WaitMessage
    {
        /// <summary>
        /// Registered once when the class is first used; the same string yields the same identifier
        /// in every process of the session, and zero means registration failed.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        internal static extern uint RegisterWindowMessage(string lpString);

        public static uint WM_HOSTWINDOWWAITSFORCLOSE = RegisterWindowMessage("OmniPageHostWindowWaitsForClose");
    }

    [Designer(typeof(DynamicJobItemDesigner))]
    //Maks JOb wait for user and closing the Host window needs.
    public class Wait : JobItem
    {
        public Wait()
        {
            //The JobItem's class ID on server side.
            clsid = "{9B77F60D-F52E-4D02-8674-8BB5B83444FF}";
            XMLOutputRequired = false;
            // Defaults to 1000 milliseconds, one second.
            FirstWaitTime = 1000;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void CacheMetadata(CodeActivityMetadata metadata)
        {
            base.CacheMetadata(metadata);
        }

        [Category("Input"), DisplayName("First Wait Time"), Description("Specify the time will be elapsed till the first close request in milliseconds.")]
        public uint FirstWaitTime { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override XContainer InputXMLContainer(ref int? inputfileindex, ref int? outputfileindex, ref int? xmlfileindex)
        {
            // The parameter is added first and its comment is pushed in front of it afterwards, so
            // the comment precedes the element in the output.
            XContainer node = base.InputXMLContainer(ref inputfileindex, ref outputfileindex, ref xmlfileindex);

            {
                XElement param = new XElement("FirstWaitTime");
                param.Add(new XAttribute("type", "integer"));
                param.Add(new XAttribute("value", FirstWaitTime));
                node.AddFirst(param);
                if (VerboseXMLInput)
                {
                    node.AddFirst(new XComment("The time will be elapsed till the first close request in milliseconds."));
                }
            }
            return node;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override List<XComment> Comments()
        {
            List<XComment> comments = null;
            if (VerboseXMLInput)
            {
                comments = base.Comments();
                comments.Add(new XComment(string.Format(@"""{0}"" job item enables user interactive job to wait when it has finished.", GetType().Name)));
            }
            return comments;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void Load(XElement node)
        {
            base.Load(node);

            // Attribute of job item
            {
                // Uses the first FirstWaitTime element anywhere under node; without one, the
                // current value (1000 for a new item) remains, and a malformed value throws from
                // uint.Parse.
                XAttribute attr = node.XPathEvaluate(@".//FirstWaitTime/@value").Cast<XAttribute>().FirstOrDefault();
                if (attr != null)
                    FirstWaitTime = uint.Parse(attr.Value);
            }
        }
    }
}
