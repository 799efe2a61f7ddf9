/*
 * One editor per node kind of a device file. Each shows the node's label and its value, raises
 * ValueChanged when the user edits, and writes the value back into the node in Save. With a
 * driver (online editing) the value is read from the device when the editor is made, and Save
 * also writes it to the device. A node that is not writable gives a read-only editor.
 */
using MiveTra.Interfaces;
using System;
using System.Linq;
using System.Windows.Forms;

namespace MiveTraControls
{
    /// <summary>
    /// Base of every editor. It owns the label, editor and unit grid and the Save order, which
    /// stores into the node first and then, when online and writable, into the device.
    /// </summary>
    public abstract class BaseEditControl : UserControl, IBaseControl
    {
        /// <summary>
        /// Three columns match the three controls each AddRow adds, so every AddRow call fills
        /// exactly one row.
        /// </summary>
        protected readonly TableLayoutPanel LayoutPanel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, AutoSize = true };

        protected BaseEditControl(IBaseNode node, IDeviceDriver driver)
        {
            BaseNode = node;
            // This must be set before ReadDevice runs below.
            DeviceDriver = driver;
            AutoSize = true;
            // The widths are 40, 45 and 15 percent, for label, editor and unit.
            LayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40));
            LayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 45));
            LayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 15));
            Controls.Add(LayoutPanel);
            // The device is read here, in the base constructor, before the derived constructor has
            // set its node field or built its controls. That is why every ReadDevice override
            // reaches the node through BaseNode instead of the still-null field. The derived
            // constructor then formats the value that was just read.
            if (driver != null)
            {
                ReadDevice();
            }
        }

        /// <summary>
        /// Raised on each user edit. Nothing is stored until Save runs.
        /// </summary>
        public event EventHandler<EventArgs> ValueChanged;
        public IBaseNode BaseNode { get; }
        public IDeviceDriver DeviceDriver { get; }

        protected void OnValueChanged() => ValueChanged?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// Adds a row: the label, the editing control and the unit.
        /// </summary>
        protected void AddRow(string label, Control editor, string unit = "")
        {
            editor.Dock = DockStyle.Fill;
            // A node that is not writable gets a disabled, read-only editor.
            editor.Enabled = BaseNode.Write;
            LayoutPanel.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            LayoutPanel.Controls.Add(editor);
            // A null unit gives an empty label.
            LayoutPanel.Controls.Add(new Label { Text = unit ?? "", AutoSize = true, Anchor = AnchorStyles.Left });
        }

        protected TextBox AddTextRow(string label, string text, string unit = "")
        {
            // Every keystroke raises ValueChanged.
            var box = new TextBox { Text = text };
            box.TextChanged += (s, e) => OnValueChanged();
            AddRow(label, box, unit);
            return box;
        }

        /// <summary>
        /// SaveValue runs first so the node holds the parsed text. WriteDevice then sends the
        /// node's values. In the opposite order the device would get the old value. A read-only
        /// node is updated only in memory.
        /// </summary>
        public void Save()
        {
            SaveValue();
            if (DeviceDriver != null && BaseNode.Write)
            {
                WriteDevice();
            }
        }

        protected abstract void SaveValue();
        protected abstract void ReadDevice();
        protected abstract void WriteDevice();
    }

    public class ScalarEditControl : BaseEditControl
    {
        private readonly IScalarParNode node;
        private readonly TextBox box;

        public ScalarEditControl(IScalarParNode node, IDeviceDriver driver) : base(node, driver)
        {
            this.node = node;
            // Format reads node.Value. When online, that value has just been read from the device.
            box = AddTextRow(node.Label, node.Format(), node.Unit);
        }

        protected override void SaveValue() => node.Value = node.Parse(box.Text);
        /// <summary>
        /// Goes through BaseNode because it runs from the base constructor, when the field is still
        /// null.
        /// </summary>
        protected override void ReadDevice() => ((IScalarParNode)BaseNode).Value = DeviceDriver.Read(((IScalarParNode)BaseNode).Address, ((IScalarParNode)BaseNode).DataType);
        protected override void WriteDevice() => DeviceDriver.Write(node.Address, node.DataType, node.Value);
    }

    public class ScalarRangeEditControl : BaseEditControl
    {
        private readonly IScalarRangeParNode node;
        private readonly TextBox box0, box1;

        public ScalarRangeEditControl(IScalarRangeParNode node, IDeviceDriver driver) : base(node, driver)
        {
            this.node = node;
            // The row label joins the two labels. For example, Label "Alarm" with Label0 "min"
            // gives "Alarm min".
            box0 = AddTextRow($"{node.Label} {node.Label0}", node.Format(node.Value0), node.Unit);
            box1 = AddTextRow($"{node.Label} {node.Label1}", node.Format(node.Value1), node.Unit);
        }

        protected override void SaveValue()
        {
            node.Value0 = node.Parse(box0.Text);
            node.Value1 = node.Parse(box1.Text);
        }

        protected override void ReadDevice()
        {
            var range = (IScalarRangeParNode)BaseNode;
            // Both addresses are read with the one shared DataType.
            range.Value0 = DeviceDriver.Read(range.Address0, range.DataType);
            range.Value1 = DeviceDriver.Read(range.Address1, range.DataType);
        }

        protected override void WriteDevice()
        {
            DeviceDriver.Write(node.Address0, node.DataType, node.Value0);
            DeviceDriver.Write(node.Address1, node.DataType, node.Value1);
        }
    }

    /// <summary>
    /// The value is the index of the chosen entry.
    /// </summary>
    public class ListEditControl : BaseEditControl
    {
        private readonly IListParNode node;
        private readonly ComboBox combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };

        public ListEditControl(IListParNode node, IDeviceDriver driver) : base(node, driver)
        {
            this.node = node;
            // The list shows item labels in Items order, so a combo index equals the node's value.
            combo.Items.AddRange(node.Items.Select(i => (object)i.Label).ToArray());
            // A value outside the items leaves nothing selected. For example, value 5 with 3 items
            // gives -1, which SaveValue would then store.
            combo.SelectedIndex = node.Value >= 0 && node.Value < combo.Items.Count ? node.Value : -1;
            combo.SelectedIndexChanged += (s, e) => OnValueChanged();
            AddRow(node.Label, combo);
        }

        protected override void SaveValue() => node.Value = combo.SelectedIndex;
        /// <summary>
        /// The double from the driver is truncated to an int.
        /// </summary>
        protected override void ReadDevice() => ((IListParNode)BaseNode).Value = (int)DeviceDriver.Read(((IListParNode)BaseNode).Address, ((IListParNode)BaseNode).DataType);
        protected override void WriteDevice() => DeviceDriver.Write(node.Address, node.DataType, node.Value);
    }

    /// <summary>
    /// Bit i of the value is entry i.
    /// </summary>
    public class CheckEditControl : BaseEditControl
    {
        private readonly ICheckParNode node;
        private readonly CheckedListBox list = new CheckedListBox { CheckOnClick = true, Height = 100 };

        public CheckEditControl(ICheckParNode node, IDeviceDriver driver) : base(node, driver)
        {
            this.node = node;
            for (int i = 0; i < node.Items.Length; i++)
            {
                // Tests bit i. For example, value 5 (binary 101) checks entries 0 and 2.
                list.Items.Add(node.Items[i].Label, (node.Value >> i & 1) == 1);
            }
            // ItemCheck fires before the check state changes. SaveValue reads CheckedIndices at
            // save time, after the change has been applied.
            list.ItemCheck += (s, e) => OnValueChanged();
            AddRow(node.Label, list);
        }

        protected override void SaveValue()
        {
            // Rebuilds the value from scratch. With entries 0 and 2 checked it gives 1 | 4 = 5.
            int value = 0;
            foreach (int i in list.CheckedIndices)
            {
                value |= 1 << i;
            }
            node.Value = value;
        }

        protected override void ReadDevice() => ((ICheckParNode)BaseNode).Value = (int)DeviceDriver.Read(((ICheckParNode)BaseNode).Address, ((ICheckParNode)BaseNode).DataType);
        protected override void WriteDevice() => DeviceDriver.Write(node.Address, node.DataType, node.Value);
    }

    /// <summary>
    /// Two columns of values, one row per table row.
    /// </summary>
    public class TableEditControl : BaseEditControl
    {
        private readonly ITableParNode node;
        private readonly DataGridView grid = new DataGridView { AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, Height = 150 };

        public TableEditControl(ITableParNode node, IDeviceDriver driver) : base(node, driver)
        {
            this.node = node;
            // Always two grid columns, headed by Unit[0] and Unit[1].
            for (int c = 0; c < 2; c++)
            {
                // A missing unit array or a short one gives an empty header.
                grid.Columns.Add($"c{c}", node.Unit?.ElementAtOrDefault(c) ?? "");
            }
            for (int r = 0; r < node.RowCount; r++)
            {
                // Each cell is formatted with its own column index.
                grid.Rows.Add(node.Format(node[r, 0], 0), node.Format(node[r, 1], 1));
            }
            grid.CellValueChanged += (s, e) => OnValueChanged();
            AddRow(node.Label, grid);
        }

        protected override void SaveValue()
        {
            for (int r = 0; r < node.RowCount; r++)
            {
                for (int c = 0; c < 2; c++)
                {
                    // The DataGridView indexer takes the column first. An empty cell gives an
                    // empty string to Parse.
                    node[r, c] = node.Parse($"{grid[c, r].Value}", c);
                }
            }
        }

        protected override void ReadDevice()
        {
            var table = (ITableParNode)BaseNode;
            for (int r = 0; r < table.RowCount; r++)
            {
                for (int c = 0; c < 2; c++)
                {
                    // Each cell has its own address, and the type is chosen by column.
                    table[r, c] = DeviceDriver.Read(table.Address[r, c], table.DataType[c]);
                }
            }
        }

        protected override void WriteDevice()
        {
            for (int r = 0; r < node.RowCount; r++)
            {
                for (int c = 0; c < 2; c++)
                {
                    // Sends the values SaveValue has just put into the node through its indexer.
                    DeviceDriver.Write(node.Address[r, c], node.DataType[c], node.Value[r, c]);
                }
            }
        }
    }

    public class StringEditControl : BaseEditControl
    {
        private readonly IStringParNode node;
        private readonly TextBox box;

        public StringEditControl(IStringParNode node, IDeviceDriver driver) : base(node, driver)
        {
            this.node = node;
            box = AddTextRow(node.Label, node.Value);
            // The text limit is TotalByteSize, but at least 1. For example, 16 allows up to 16
            // characters.
            box.MaxLength = Math.Max(node.TotalByteSize, 1);
        }

        protected override void SaveValue() => node.Value = box.Text;
        /// <summary>
        /// The length passed is TotalByteSize cast to ushort.
        /// </summary>
        protected override void ReadDevice() => ((IStringParNode)BaseNode).Value = DeviceDriver.ReadString(((IStringParNode)BaseNode).Address, (ushort)BaseNode.TotalByteSize);
        protected override void WriteDevice() => DeviceDriver.WriteString(node.Address, (ushort)node.TotalByteSize, node.Value);
    }

    public class Ip4EditControl : BaseEditControl
    {
        private readonly IIp4ParNode node;
        private readonly TextBox box;

        public Ip4EditControl(IIp4ParNode node, IDeviceDriver driver) : base(node, driver)
        {
            this.node = node;
            box = AddTextRow(node.Label, node.Format());
        }

        protected override void SaveValue() => node.Value = node.Parse(box.Text);
        /// <summary>
        /// The double from the driver is cast to uint.
        /// </summary>
        protected override void ReadDevice() => ((IIp4ParNode)BaseNode).Value = (uint)DeviceDriver.Read(((IIp4ParNode)BaseNode).Address, ((IIp4ParNode)BaseNode).DataType);
        protected override void WriteDevice() => DeviceDriver.Write(node.Address, node.DataType, node.Value);
    }

    public class TimestampEditControl : BaseEditControl
    {
        private readonly ITimestampParNode node;
        private readonly TextBox box;

        public TimestampEditControl(ITimestampParNode node, IDeviceDriver driver) : base(node, driver)
        {
            this.node = node;
            box = AddTextRow(node.Label, node.Format());
        }

        protected override void SaveValue() => node.Value = node.Parse(box.Text);
        /// <summary>
        /// The same uint cast as the Ip4 editor.
        /// </summary>
        protected override void ReadDevice() => ((ITimestampParNode)BaseNode).Value = (uint)DeviceDriver.Read(((ITimestampParNode)BaseNode).Address, ((ITimestampParNode)BaseNode).DataType);
        protected override void WriteDevice() => DeviceDriver.Write(node.Address, node.DataType, node.Value);
    }

    public class DateTimeRtcEditControl : BaseEditControl
    {
        private readonly IDateTimeRtcParNode node;
        private readonly TextBox box;

        public DateTimeRtcEditControl(IDateTimeRtcParNode node, IDeviceDriver driver) : base(node, driver)
        {
            this.node = node;
            // The clock value is passed to Format as an array.
            box = AddTextRow(node.Label, node.Format(node.Value));
        }

        protected override void SaveValue() => node.Value = node.Parse(box.Text);
        /// <summary>
        /// Uses the driver's RTC calls, not Read and Write.
        /// </summary>
        protected override void ReadDevice() => ((IDateTimeRtcParNode)BaseNode).Value = DeviceDriver.ReadRtc(((IDateTimeRtcParNode)BaseNode).Address);
        protected override void WriteDevice() => DeviceDriver.WriteRtc(node.Address, node.Value);
    }

    /// <summary>
    /// A note kept in the file only; it never reaches the device.
    /// </summary>
    public class DocEditControl : BaseEditControl
    {
        private readonly IDocParNode node;
        private readonly TextBox box;

        /// <summary>
        /// Passes a null driver to the base whatever driver is given. So ReadDevice never runs, and
        /// Save never calls WriteDevice.
        /// </summary>
        public DocEditControl(IDocParNode node, IDeviceDriver driver) : base(node, null)
        {
            this.node = node;
            box = AddTextRow(node.Label, node.Value);
            box.Multiline = true;
            box.Height = 80;
            // Overrides AddRow's check of BaseNode.Write, so the note stays editable even when the
            // node is not writable.
            box.Enabled = true;
        }

        protected override void SaveValue() => node.Value = box.Text;
        protected override void ReadDevice() { }
        protected override void WriteDevice() { }
    }
}
