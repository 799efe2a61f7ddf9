/*
 * Wraps one file-list entry of the device catalogue as an id and a file name, the name being empty
 * when its attribute is absent; any read failure is rethrown with a message built from the
 * constructor's method and the original text.
 */
using System;
using System.Reflection;
using System.Xml;
using MiveTra.Interfaces;
using MiveTra.Utils;


namespace TordeTix.Xml {
    public class XmlDeviceFileInfo : IDeviceFileRef {
        public string Id { get; set; }
        public string Filename { get; set; }

        public XmlDeviceFileInfo (XmlNode node) {
            try {
                this.Id = XmlUtils.GetId(node);
                this.Filename = XmlUtils.GetAttribute(node, "name", "");
            } catch (Exception e) {
                throw new Exception(MessageUtils.BuildMessage(MethodInfo.GetCurrentMethod(), e.Message));
            }
        }

        public override string ToString () {
            return Id + ", " + Filename;
        }
    }
}
