namespace ELLATRO.BLDConfigurator.AppMain {
    using System;
    using System.Windows.Forms;

    using ELLATRO.Communication;
    using ELLATRO.Globalization;
	using ELLATRO.ControlHelper;
    using ELLATRO.BLDConfigurator.BLL;
    using ELLATRO.BLDConfigurator.Common;
    using ELLATRO.BLDConfigurator.Model;

    public partial class MainForm : System.Windows.Forms.Form {
		private void ConnectPort(object sender, EventArgs e) {
			PausePolling();
			baudRateFound = false;
			if (communication == null) {
				communication = ELLATRO.Communication.CommunicationFactory.GetInstance().CreateCommunication(CommunicationFactory.CommunicationType.SerialPort);
			}
			string errorTitle = string.Empty;
			try {
				string portName = communicationSettings.PortName;
				if (communication.IsOpen) {
					communication.Close();
				}
				communication.Address = portName;
				communication.RS485Address = communicationSettings.RS485Address;

				try {
					Open();
				} catch { }

				// Open failures are swallowed above, so the result is judged from ErrorMessage and
				// IsOpen instead. Both checks can fire for one attempt.
				if (communication.ErrorMessage.Length > 0) {
					errorTitle = Language.GetMessage("TITLE_CONNECT_ERROR");
					MessageBox.Show(communication.ErrorMessage, errorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				if (!communication.IsOpen) {
					MessageBox.Show(Language.GetMessage("MSG_CONNECT_CHECK_COMM_SETTINGS"), errorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			} catch (Exception e1) {
				MessageBox.Show(e1.Message, errorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			} finally {
				// Runs on success and failure alike, so controls and the connection check always
				// return to the same state.
				firmwareCheckEnabled = false;
				SetControlsEnabled(firmwareCheckEnabled);
				EnsureConnected();
			}
		}

        /// <summary>
        /// Any open port is closed first, so reopening picks up the address just set. The arguments
        /// are not used.
        /// </summary>
        private bool Open(params object[] args) {
			if (communication.IsOpen) {
				communication.Close();
			}
			communication.Open();
			baudRateComboBox.Text = communication.BaudRate.ToString();
			return true;
        }

		private void ApplyRs485Address(object sender, EventArgs e) {
            // When isWritingConfig is set, the address is stored without pausing polling or resetting the
            // controls.
            if (isWritingConfig) {
				addressPrefix = communicationSettings.RS485Address;
				communication.RS485Address = addressPrefix;
				return;
			}
			PausePolling();

			string errorTitle = string.Empty;
			try {
				addressPrefix = communicationSettings.RS485Address;
				communication.RS485Address = addressPrefix;
				return;
			} catch (Exception e1) {
				errorTitle = Language.GetMessage("TITLE_COMMUNICATION_ERROR");
				MessageBox.Show(e1.Message, errorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			} finally {
				firmwareCheckEnabled = false;
				SetControlsEnabled(firmwareCheckEnabled);
				EnsureConnected();
			}
		}
		/// <summary>
		/// Keeps the end speed at or above the minimum velocity. The clamp only runs while
		/// rangeChecksEnabled is true; otherwise edits pass through unchecked.
		/// </summary>
		private void OnMaxVelocityChanged(object sender, EventArgs e) {
            if (rangeChecksEnabled) {
				configModified = true;
				if (motorRatedSpeedEditor.Value < motorMaxSpeedEditor.Value)
					motorRatedSpeedEditor.Value = motorMaxSpeedEditor.Value;
			}
		}
        /// <summary>
        /// Rated current is clamped to the max current. It then caps maxCurrentBox at the rated
        /// value and peakCurrentBox at twice it, e.g. rated 3.5 gives caps of 3.5 and 7.0.
        /// </summary>
        private void OnCurrentLimitChanged(object sender, EventArgs e) {
            if (rangeChecksEnabled) {
				configModified = true;
				if (motorRatedCurrentBox.Value > motorMaxCurrentBox.Value)
					motorRatedCurrentBox.Value = motorMaxCurrentBox.Value;
                maxCurrentBox.Maximum = motorRatedCurrentBox.Value;
                peakCurrentBox.Maximum = motorRatedCurrentBox.Value * 2;
			}
		}
        private void OnPrimaryLimitChanged(object sender, EventArgs e) {
            // This copies the value before the rangeChecksEnabled check, so maxCurrentBox follows
            // motorMaxCurrentBox even when the clamp below is skipped.
            maxCurrentBox.Value = motorMaxCurrentBox.Value;
            if (rangeChecksEnabled) { 
				configModified = true;
				// Raising max to rated is the mirror of the clamp in OnCurrentLimitChanged.
				// Together they keep max current at or above rated current.
				if (motorMaxCurrentBox.Value < motorRatedCurrentBox.Value)
					motorMaxCurrentBox.Value = motorRatedCurrentBox.Value;
			}         
		}
        private void OnSettingChanged(object sender, EventArgs e) {
            configModified = true;
        }
		private void SendEnableCommand(object sender, EventArgs e) {
            // ACL mode is left before the SCL command is sent.
            if (AppSettings.IsACLMode) {
                ExitAclMode();
            }
			int value = 0;
            if (normalDirectionRadio.Checked) {
                value = 1;
            }

			// The value is 1 when normalDirectionRadio is checked and 0 otherwise.
			string cmd = string.Format("SCL_AUTO_EN={0}", value);

			communication.ExecuteSCLCommand(cmd);
		}
		private void OnBlankClick(object sender, EventArgs e) {
			
		}
        private void OnReconnect(object sender, EventArgs e) {
			ConnectPort(null,null);
		}
		private void OnBlankChanged(object sender, EventArgs e) {
			
		}
		private void OnHexCheckChanged(object sender, EventArgs e) {
			canOpenNodeIdBox.Hexadecimal = hexCheck.Checked;
		}
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		/// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
		protected override void Dispose( bool disposing ) {
            if( disposing && (components != null) ) {
                components.Dispose();
			}
            base.Dispose( disposing );
        }
    }
}
