/*
 * Builds a tree of device groups from nested devicegroup elements. Each group holds devices looked
 * up by id in the list passed in. Every nested group receives the same list, so the groups share
 * device objects.
 */
using MiveTra.Interfaces;
using MiveTra.Utils;
using System.Collections.Generic;
using System.Xml;

namespace TordeTix.Xml
{
    public class XmlDeviceGroup : IDeviceGroup
    {
        public string Id { get; }
        public string Label { get; }
        public List<IDevice> DeviceList { get; } = new List<IDevice>();
        public List<IDeviceGroup> DeviceGroup { get; } = new List<IDeviceGroup>();

        public XmlDeviceGroup(XmlNode node, List<IDevice> deviceList)
        {
            Id = XmlUtils.GetId(node);
            Label = node.GetLabelFromSubnode();
            foreach (XmlNode device in node.SelectNodes("device"))
            {
                // A device element without device_id throws. An id that is not in the list makes
                // Find return null, and that null is added.
                var dev = deviceList.Find(d => d.Id == device.Attributes["device_id"].Value);
                DeviceList.Add(dev);
            }
            foreach (XmlNode group in node.SelectNodes("devicegroup"))
            {
                var grp = new XmlDeviceGroup(group, deviceList);
                DeviceGroup.Add(grp);
            }
        }

        public override string ToString()
        {
            return string.Format("[Id={0}, Label={1}, Geräte={2}, Gerätegruppen={3}]",
                Id,
                string.Join(";", Label),
                DeviceList.Count,
                DeviceGroup.Count);
        }




    }
}
