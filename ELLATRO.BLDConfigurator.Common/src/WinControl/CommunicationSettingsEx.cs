using System;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;
using ELLATRO.ControlHelper;

namespace ELLATRO.WinControl
{
    /// <summary>
    /// The serial port, the link type (RS-232 or RS-485) and the RS-485 address.
    /// </summary>
    public class CommunicationSettingsEx : UserControl
    {
        private readonly FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill };
        private readonly Label portLabel = new Label { Name = "commSettingsPortLabel", Text = "Port:", AutoSize = true, Margin = new Padding(3, 7, 0, 0) };
        private readonly ComboBox portBox = new ComboBox { Name = "commSettingsPortBox", Width = 130 };
        private readonly RadioButton rs232Radio = new RadioButton { Name = "commSettingsRs232Radio", Text = "RS-232", AutoSize = true, Checked = true };
        private readonly RadioButton rs485Radio = new RadioButton { Name = "commSettingsRs485Radio", Text = "RS-485", AutoSize = true };
        private readonly RadioButton ethernetRadio = new RadioButton { Name = "commSettingsEthernetRadio", Text = "Ethernet", AutoSize = true, Enabled = false, Visible = false };
        private readonly Label addressLabel = new Label { Name = "commSettingsAddressLabel", Text = "Address:", AutoSize = true, Margin = new Padding(3, 7, 0, 0) };
        private readonly EnumComboBox addressBox = new EnumComboBox { Name = "commSettingsAddressBox", Width = 50 };
        private string portName;

        /// <summary>
        /// Raised when the link type changes (the name is spelled as its callers spell it).
        /// </summary>
        public event EventHandler CommunicatinoTypeChanged;

        /// <summary>
        /// Raised when a port is picked, or a typed name is confirmed by Enter or by leaving the box.
        /// </summary>
        public event EventHandler SerialPortChanged;

        public event EventHandler RS485AddressChanged;

        public CommunicationSettingsEx()
        {
            this.portBox.Items.AddRange(SerialPort.GetPortNames());
            if (this.portBox.Items.Count > 0)
            {
                this.portBox.SelectedIndex = 0;
            }
            this.portName = this.portBox.Text;
            this.portBox.SelectedIndexChanged += (sender, e) => this.CommitPort(this.portBox.SelectedItem.ToString());
            this.portBox.Leave += (sender, e) => this.CommitPort(this.portBox.Text);
            this.portBox.KeyDown += (sender, e) =>
            {
                if (e.KeyCode == Keys.Return)
                {
                    this.CommitPort(this.portBox.Text);
                }
            };
            this.rs485Radio.CheckedChanged += (sender, e) => this.CommunicatinoTypeChanged?.Invoke(this, e);
            this.addressBox.SelectedIndexChanged += (sender, e) => this.RS485AddressChanged?.Invoke(this, e);
            this.panel.Controls.AddRange(new Control[] { this.portLabel, this.portBox, this.rs232Radio, this.rs485Radio, this.ethernetRadio, this.addressLabel, this.addressBox });
            this.Controls.Add(this.panel);
            this.Size = new Size(420, 30);
        }

        public enum EnumCommunicationTypeEx
        {
            RS232,
            RS485
        }

        /// <summary>
        /// The port chosen or typed last.
        /// </summary>
        public string PortName
        {
            get { return this.portName; }
        }

        public EnumCommunicationTypeEx CommunicationType
        {
            get { return this.rs485Radio.Checked ? EnumCommunicationTypeEx.RS485 : EnumCommunicationTypeEx.RS232; }
            set
            {
                this.rs232Radio.Checked = value == EnumCommunicationTypeEx.RS232;
                this.rs485Radio.Checked = value == EnumCommunicationTypeEx.RS485;
            }
        }

        /// <summary>
        /// The enum of the RS-485 addresses; its first member is chosen.
        /// </summary>
        public Type EnumRS485Address
        {
            set { this.addressBox.Bind(value, null); }
        }

        /// <summary>
        /// The description of the chosen address, e.g. "1". Set by the description or by the
        /// address's number, e.g. "49", as the parameter block and the address list hold it; setting
        /// an unknown one changes nothing.
        /// </summary>
        public string RS485Address
        {
            get { return Convert.ToString(this.addressBox.SelectedItem); }
            set
            {
                foreach (ComboBoxItem item in this.addressBox.Items)
                {
                    if (item.Text == value || Convert.ToInt64(item.Value).ToString() == value)
                    {
                        this.addressBox.SelectedItem = item;
                        return;
                    }
                }
            }
        }

        public bool RS485AddressEnable
        {
            set { this.addressBox.Enabled = value; }
        }

        /// <summary>
        /// Shows an Ethernet choice; it stays disabled, as there is no Ethernet link.
        /// </summary>
        public bool EthernetOptionVisible
        {
            set { this.ethernetRadio.Visible = value; }
        }

        private void CommitPort(string name)
        {
            if (name != this.portName)
            {
                this.portName = name;
                this.SerialPortChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
