/*
 * Configures and monitors a HID lag-tester device from a Windows Forms window. Device-change
 * window messages reach WndProc, which extracts the device path and calls OnDeviceArrived or
 * OnDeviceRemoved. These keep selectedDevice and connectedDevices in step and call updateUI to
 * refresh the labels, buttons and device combo. The first device found becomes selectedDevice,
 * with this form as its input report receiver; InputReportReceived fills sampleData and the lag
 * label, and pixelResponse_Paint_1 draws sampleData. timer1 fires every 500 ms to repaint the
 * graph and to poll the feature report into customTimingsStore. The window handle must exist
 * before registering for device events, and Load must fill the format combo before
 * CheckForLagTester maps the device's mode to a combo index.
 */
using PelriTro;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Win32Usb = LagTesterConfig.Win32Usb;

namespace LagTester4K_v1
{
    /// <summary>
    /// Implements IInputReport so that CheckForLagTester can set this form as the selected device's
    /// m_inputReportReceiver.
    /// </summary>
    public class LagTester4K_Form : Form, IInputReport
    {
        private Guid m_gDeviceClass;         // System-assigned GUID that identifies the types of devices to detect.
        private IntPtr m_UsbEventHandle;     // USB event handle used to unregister for event messages.
        private HIDDevice selectedDevice = null; // The presently selected device among those which are connected
        private List<HIDDevice> connectedDevices = null; // List of hid devices which a have a matching vender and product ID
        private Timer graphicsTimer = new Timer();

        private Pen myPen = new Pen(Color.White);
        private Graphics g = null;
        /// <summary>
        /// Pixel response samples of the current capture. InputReportReceived writes them,
        /// pixelResponse_Paint_1 reads them, and updateUI sets them to null when no device is
        /// selected; null means there is nothing to draw.
        /// </summary>
        private short[] sampleData = null;

        public event EventHandler DeviceArrived;
        public event EventHandler DeviceRemoved;

        public LagTester4K_Form()
        {
            InitializeComponent();

            m_gDeviceClass = Win32Usb.HIDGuid;      // HIDGuid is the interface class guid for a HID class device. 
                                                // It is defined in hidclass.h.

            getHIDDevices();                    // Get info about HID class devices.

        }

        private void LagTester4K_Form_Load(object sender, EventArgs e)
        {
            graphicsTimer.Start();
            // CheckForLagTester below iterates this list, so the list must exist before that call.
            connectedDevices = new List<HIDDevice>();

            // Set up the video format combo box
            foreach (VideoFormat vf in LB4KHelper.getVideoFormats())
            {
                // Only the fixed formats below kCustom1 are listed, in the order the helper
                // returns them. CheckForLagTester and sendSetReport_Click both treat a combo index
                // as standing for one of these formats.
                if (vf.enumID < (int)LB4KVideoFormat.kCustom1)
                {
                    resolutionCombo.Items.Add(vf);
                }
            }

            // Wait for a little bit for a device to download firmware if it has just been
            // connected
            System.Threading.Thread.Sleep(500);
            CheckForLagTester();
        }

        private void selectedDeviceCombo_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Only writes the handle returned by GetHIDClassDeviceList to the console; nothing is
        /// stored.
        /// </summary>
        private void getHIDDevices()        // Get info about all HID class devices.
        {
            Console.WriteLine("Working here");
            IntPtr ret = Win32Usb.GetHIDClassDeviceList();
            Console.WriteLine(">");
            Console.WriteLine(ret.ToString());
            Console.WriteLine("<");
        }

        /// <summary>
        /// Payload layout after the ID byte: bytes 0 to 3 hold the lag in microseconds,
        /// little-endian; bytes 4 and 5 hold the capture's sample count; bytes 6 and 7 hold this
        /// report's start index; 28 two-byte samples follow from byte 8.
        /// </summary>
        void IInputReport.InputReportReceived(byte[] reportData)
        {
            // HID wants us to skip the id byte at the start of our device report
            byte[] tmpData = new byte[reportData.Length - 1];
            for (int byteIndex = 1; byteIndex < reportData.Length; byteIndex++)
                tmpData[byteIndex-1] = reportData[byteIndex];
            reportData = tmpData;

            // Construct the microsecond lag from the four byte number
            Int32 microsecondLag = reportData[0] + (reportData[1] << 8);
            microsecondLag += reportData[2] << 16;
            microsecondLag += reportData[3] << 24;
            // Example: bytes 0x10 0x27 0x00 0x00 give 0x2710 = 10000 microseconds, which
            // displayLag shows as 10ms.
            displayLag(microsecondLag);
            // The total number of samples in the capture, little-endian. Every report of one
            // capture carries the same value.
            Int16 sampleLength = (Int16)(reportData[4] + (reportData[5] << 8));
            // The buffer is reallocated only when the length changes, so samples from earlier
            // reports of the same capture are kept and each report fills in its own slice. The field
            // is read once, so a buffer that updateUI drops meanwhile is not then read as null.
            short[] samples = this.sampleData;
            if (samples == null || samples.Length != sampleLength)
            {
                samples = this.sampleData = new short[sampleLength];
            }
            // Where this report's slice starts in the buffer. For example, start 28 fills indices
            // 28 to 55.
            UInt32 sampleStartIndex = (UInt32)(reportData[6] + (reportData[7] << 8));

            const int sampleDataOffset = 8;
            // Each report carries 28 samples, so the payload must be at least 8 + 56 = 64 bytes.
            // Samples whose index falls past the buffer length are dropped by the check below.
            for (int sampleIndex = 0; sampleIndex < 28; sampleIndex++)
            {
                short sample = (short)(reportData[sampleDataOffset + sampleIndex * 2] + (reportData[sampleDataOffset + sampleIndex * 2 + 1] << 8));
                if (sampleStartIndex + sampleIndex < samples.Length)
                {
                    samples[sampleStartIndex + sampleIndex] = sample;
                }

            }
        }


        /// <summary>
        /// Invoke runs the label change on the thread that owns the label, so this can be called
        /// from the report receiver. The value -1 clears the label; any other value is microseconds
        /// shown in milliseconds, e.g. 1500 gives 1.5ms.
        /// </summary>
        private void displayLag(int lag)
        {
            if (lag == -1)
            {

                lagMeasurementLabel.Invoke((MethodInvoker)delegate
                {
                    lagMeasurementLabel.Text = "";
                });
            } else
            {
                // ToString uses the current culture, so the decimal separator follows the system
                // settings.
                string lagMs = (lag / 1000.0).ToString() + "ms";
                lagMeasurementLabel.Invoke((MethodInvoker)delegate
                {
                    lagMeasurementLabel.Text = lagMs;
                });
            }
        }

        private void graphicsTimer_Tick()
        {
        }


        private void pixelResponse_Paint(object sender, PaintEventArgs e)
        {
            Console.Write(".");

        }

        /// <summary>
        /// Paths that are not of the lag tester product return early, so neither CheckForLagTester
        /// nor the DeviceArrived event runs for other HID devices.
        /// </summary>
        protected virtual void OnDeviceArrived(EventArgs args, String path)        // Device arrived event handler. 
        {
            if (!DevicePath.IsProduct(path, LBProduct.LagTester4K))
            {
                return;
            }
            CheckForLagTester();
            if (DeviceArrived != null)
            {
                DeviceArrived(this, args);
                Console.WriteLine("Device Arrived B");
            }
        }

        /// <summary>
        /// Looks up one attached lag tester. It becomes selectedDevice only when none is selected
        /// yet, so a later unit is listed but not read. The device's feature report then preselects
        /// the format combo, and updateUI runs at the end in every case.
        /// </summary>
        private void CheckForLagTester()
        {
            HIDDevice attachedDevice = HIDDevice.FindDevice(LBProduct.LagTester4K);
            bool alreadyAdded = false;
            // Contains relies on HIDDevice equality. The path loop below adds a second,
            // case-insensitive check before the device joins the list.
            if (attachedDevice != null && !connectedDevices.Contains(attachedDevice))
            {
                selectedDeviceCombo.Items.Add(attachedDevice.details.serialNumber);
                if (selectedDevice == null)
                {
                    selectedDevice = attachedDevice;
                    attachedDevice.m_inputReportReceiver = this;

                    byte[] result = selectedDevice.getFeatureReport();
                    if (result != null)
                    {
                        // The mode is read only when bytes 1 and 2 are both 0x02, the same check
                        // timer1_Tick makes before parsing timings.
                        if (result[1] == 0x02 && result[2] == 0x02)
                        {
                            // Bytes 3 and 4 form the mode, little-endian; e.g. 0x05 0x00 gives 5
                            // and selects combo index 5.
                            int mode = result[3] + (result[4] << 8);
                            // For modes below 241, the mode is used directly as a combo index.
                            // This relies on LagTester4K_Form_Load adding the formats in enumID
                            // order with no gaps.
                            if (mode < resolutionCombo.Items.Count)
                            {
                                resolutionCombo.SelectedIndex = mode;
                            }
                            else if (mode >= (int)LB4KVideoFormat.kCustom1 && mode <= 254)
                            {
                                foreach (VideoFormat vf in resolutionCombo.Items)
                                {
                                    if (vf.enumID == mode)
                                    {
                                        Console.WriteLine("Custom");
                                        resolutionCombo.SelectedItem = vf;
                                    }
                                }
                            }
                        }
                    }


                }


                // Both paths go through ToUpper, so paths that differ only in case count as the
                // same device.
                foreach (HIDDevice device in connectedDevices)
                {
                    if (device.m_devPath.ToUpper() == attachedDevice.m_devPath.ToUpper()) { alreadyAdded = true; }
                }

                if (!alreadyAdded)
                {
                    connectedDevices.Add(attachedDevice);
                }
            }
            else
            {
                Console.WriteLine("not a lag tester, or alredy in the list");
            }
            // updateUI rebuilds the device combo from connectedDevices, so the serial added above
            // is replaced by that list.
            updateUI();
        }


        /// <summary>
        /// The removed device is first matched against the selected one and then against the list,
        /// both on the device path, ignoring case, and is taken out of connectedDevices.
        /// </summary>
        protected virtual void OnDeviceRemoved(EventArgs args, String path)        // Device removed event handler. 
        {
            Console.WriteLine("Device Removed A");
            foreach (string deviceSerial in selectedDeviceCombo.Items)
            {
                Console.WriteLine(deviceSerial);
            }
            // Clearing selectedDevice first lets updateUI reset the labels, buttons and format
            // selection, and drop sampleData, which stops the graph.
            if (selectedDevice != null && selectedDevice.m_devPath.ToUpper() == path.ToUpper())
            {
                selectedDevice = null;
                updateUI();
            }

            HIDDevice removedDevice = null;

            // If several entries match the path, the last match is the one removed.
            foreach (HIDDevice device in connectedDevices)
            {
                if (device.m_devPath.ToUpper() == path.ToUpper())
                {
                    removedDevice = device;
                }
            }

            if (removedDevice != null)
            {
                selectedDeviceCombo.Items.Remove(removedDevice.details.serialNumber);
                connectedDevices.Remove(removedDevice);
            }
            updateUI();
            if (DeviceRemoved != null)
            {
                DeviceRemoved(this, args);
                Console.WriteLine("Device Removed B");
            }
        }

        /// <summary>
        /// Registering needs the window handle, which exists only from here on. The returned handle
        /// is kept so Dispose can pass it to UnregisterForUsbEvents.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)        // Override of OnHandleCreated 
        {
            Console.WriteLine("OnHandleCreated() Start");
            base.OnHandleCreated(e);
            m_UsbEventHandle = Win32Usb.RegisterForUsbEvents(this.Handle, m_gDeviceClass);
            Console.WriteLine(m_UsbEventHandle);
            Console.WriteLine("^^");
        }

        /// <summary>
        /// Returns the device interface path carried by a device-change message. It returns an
        /// empty string when the message is not for a device interface or the name has no
        /// terminating null.
        /// </summary>
        private string getDevicePathFromMessage(ref Message m)
        {
            // The LParam contains a pointer to a DEV_BROADCAST_INTERFACE structure that
            // identifies the device that was changed.

            // Fill the structure with information about the device.
            // Marshal copies data from an unmanaged block of memory to a managed object.

            Win32Usb.DEV_BROADCAST_HDR devInterface = (Win32Usb.DEV_BROADCAST_HDR)Marshal.PtrToStructure(m.LParam, typeof(Win32Usb.DEV_BROADCAST_HDR));

            // Use the DBT_DEVICEINTERFACE structure.
            if (devInterface.dbch_devicetype == Win32Usb.DBT_DEVTYP_DEVICEINTERFACE)
            {
                // The header is read first, so the larger interface structure is read only when
                // the device type says it is there.
                Win32Usb.DEV_BROADCAST_DEVICEINTERFACE_1 devInterfaceName = (Win32Usb.DEV_BROADCAST_DEVICEINTERFACE_1)Marshal.PtrToStructure(m.LParam, typeof(Win32Usb.DEV_BROADCAST_DEVICEINTERFACE_1));

                // The dbcc_name field of the DeviceBroadcastInterface structure contains the device
                // name. Trim the rest of the structure to use only chars in the name.
                String deviceNameString = new string(devInterfaceName.dbcc_name);
                Int32 stringIndex = deviceNameString.IndexOf('\0');
                if (stringIndex != -1)
                {
                    deviceNameString = deviceNameString.Substring(0, stringIndex);
                    return deviceNameString;
                }
            }
            return "";
        }

        protected override void WndProc(ref Message m)      // Override of WndProc to process DBT_DEVICEARRIVAL and DBT_DEVICEREMOVECOMPLETE messages.
        {
            if (m.Msg == Win32Usb.WM_DEVICECHANGE)
            {
                switch (m.WParam.ToInt32())         // Determine if a device has been added or removed.
                {                                   
                    case (Win32Usb.DBT_DEVICEARRIVAL):
                        // The paramaters can also be something other than a device change. Only handle those for devices.
                        string path = getDevicePathFromMessage(ref m);
                        // The path may be empty here; OnDeviceArrived filters it through
                        // IsProduct.
                        OnDeviceArrived(new EventArgs(), path);
                        break;

                    case (Win32Usb.DBT_DEVICEREMOVECOMPLETE):
                        path = getDevicePathFromMessage(ref m);
                        OnDeviceRemoved(new EventArgs(), path);
                        break;
                }
            }

            // Let the base form process the rest of the messages.
            base.WndProc(ref m);
        }



        private void richTextBox1_TextChanged(object sender, EventArgs e)
        {

        }

        private void currentDeviceLabel_Click(object sender, EventArgs e)
        {

        }

        private void label4_Click(object sender, EventArgs e)
        {

        }



        /// <summary>
        /// Touches controls directly, so it runs on the UI thread. With a selection, it fills the
        /// combo from connectedDevices, selects the selected serial and shows that device's
        /// details. Without one, the combo stays empty and every field, button, format selection
        /// and the sample buffer is reset.
        /// </summary>
        void updateUI()
        {
            selectedDeviceCombo.Items.Clear();
            if (selectedDevice != null)
            {

                foreach (HIDDevice dev in connectedDevices)
                {
                    selectedDeviceCombo.Items.Add(dev.details.serialNumber);
                
                    if (dev.details.serialNumber == selectedDevice.details.serialNumber)
                    {
                        selectedDeviceCombo.SelectedIndex = selectedDeviceCombo.Items.IndexOf(dev.details.serialNumber);
                    }
                }
                sendSetReport.Enabled = true;
                bootloadButton.Enabled = true;
                customButton.Enabled = true;
                serialLabel.Text = selectedDevice.details.serialNumber;
                manufacturerLabel.Text = selectedDevice.details.manufacturer;
                productLabel.Text = selectedDevice.details.product;
                vendorIDLabel.Text = selectedDevice.details.vendorID;
                productIDLabel.Text = selectedDevice.details.productID;
                // The version's high byte is the major number and its low byte the minor; e.g.
                // 0x0405 shows as 4.5.
                versionNumberLabel.Text = (selectedDevice.details.version >> 8).ToString() + "." + (selectedDevice.details.version & 0xFF).ToString();
            }
            else
            {
                serialLabel.Text = "";
                manufacturerLabel.Text = "";
                productLabel.Text = "";
                vendorIDLabel.Text = "";
                productIDLabel.Text = "";
                versionNumberLabel.Text = "";
                sendSetReport.Enabled = false;
                bootloadButton.Enabled = false;
                customButton.Enabled = false;
                resolutionCombo.SelectedIndex = -1;
                sampleData = null;
                lagMeasurementLabel.Text = "";

            }
        }

        /// <summary>
        /// Sends the chosen format as a feature report once the device's firmware version allows
        /// it.
        /// </summary>
        private void sendSetReport_Click(object sender, EventArgs e)
        {
            // Nothing is chosen, either by the user or because updateUI reset the combo.
            if (resolutionCombo.SelectedIndex == -1)
            {
                return;
            }

            Console.WriteLine(String.Format("Current Version: {0}", selectedDevice.details.version));

            // These combo index limits assume the list order set up in LagTester4K_Form_Load,
            // where formats added for newer firmware come later. The checks go from the newest
            // firmware requirement to the oldest, so the message names the highest version the
            // chosen mode needs.
            if (selectedDevice.details.version < 0x405 && resolutionCombo.SelectedIndex >= 48)
            {   // Modes added in 4.5
                MessageBox.Show("Unavailable with this firmware, please update device to 4.5 or higher.");
                return;

            }
            // Example: firmware 0x0402 with index 40 passes the 4.5 check, since 40 is below 48.
            // It also passes every later check, since 0x0402 is not below 0x402, 0x307 or 0x305.
            if (selectedDevice.details.version < 0x402 && resolutionCombo.SelectedIndex >= 34)
            {   // Modes added in 4.2
                MessageBox.Show("Unavailable with this firmware, please update device to 4.2 or higher.");
                return;
            
            } 
            if (selectedDevice.details.version < 0x307 && resolutionCombo.SelectedIndex >= 25)
            {   // Modes added in 3.7
                MessageBox.Show("Unavailable with this firmware, please update device to 3.7 or higher.");
                return;
            }
            if (selectedDevice.details.version < 0x305 && resolutionCombo.SelectedIndex >= 18)
            {   // Modes added in 3.5
                MessageBox.Show("Unavailable with this firmware, please update device to 3.5 or higher.");
                return;
            }


            VideoFormat videoFormat = (VideoFormat)resolutionCombo.SelectedItem;
            // The format's enumID is narrowed to a byte and cast back to the enum to select the
            // report data.
            byte resolutionByte = (byte)videoFormat.enumID;
            var dataToSend = LB4KHelper.reportDataFor((LB4KVideoFormat)resolutionByte);
            int report_size = selectedDevice.setFeatureReport(dataToSend);
            Console.WriteLine(report_size);
        }

        /// <summary>
        /// Returns the largest sample, or 0 when there are no positive samples.
        /// </summary>
        short findMax(short[] array)
        {
            short largest = 0;
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] > largest)
                {
                    largest = array[i];
                }
            }
            return largest;
        }

        void drawPixelResponse()
        {
            int width = pixelResponse.Width;
            int height = pixelResponse.Height;
            float calcvalue = 1;
            short maxvalue = findMax(sampleData);
            if (maxvalue > 0)
            {
                calcvalue = (float)height / maxvalue;
            }
            float division = (float)width / sampleData.Length;
            for (int i = 0, x = 0; x < (width - 1); x++)
            {
                i = (int)(x / division);

                Point[] curPoint =
{
                    new Point(x,height),
                    new Point(x,height-(int)(sampleData[i]*calcvalue))

                };

                g.DrawLines(myPen, curPoint);
            }
        }

        /// <summary>
        /// Draws the curve into an off-screen bitmap and copies it in one step. Each column is a
        /// vertical line from the bottom up to the scaled sample. The bitmap is disposed once
        /// copied. The buffer is read once, as the report receiver may replace it meanwhile, and
        /// nothing is drawn while it is empty.
        /// </summary>
        private void pixelResponse_Paint_1(object sender, PaintEventArgs e)
        {
            short[] samples = sampleData;
            if (samples == null || samples.Length == 0) return;
            myPen.Width = 1;   // line/border thickness
            
            // The bitmap matches the panel size, so DrawImageUnscaled at the origin covers the
            // panel exactly.
            Bitmap bitmap = new Bitmap(pixelResponse.Width, pixelResponse.Height);

            using (Graphics gx = Graphics.FromImage(bitmap))
            {
                int width = pixelResponse.Width;
                int height = pixelResponse.Height;
                float calcvalue = 1;
                short maxvalue = findMax(samples);
                if (maxvalue > 0)
                {
                    // Example: height 154 and a maximum of 500 give a scale of 0.308, so a sample
                    // of 250 rises 77 pixels. With no positive sample the scale stays 1.
                    calcvalue = (float)height / maxvalue;
                }
                // Each sample spans width divided by length columns. Because x stays below width,
                // x divided by division stays below samples.Length, so the index is always in
                // range.
                float division = (float)width / samples.Length;

                for (int i = 0, x = 0; x < (width - 1); x++)
                {
                    // Example: width 351 and 100 samples give a division of 3.51, so column 10
                    // shows sample 2.
                    i = (int)(x / division);
                    Point[] curPoint =
{
                        new Point(x,height),
                        new Point(x,height-(int)(samples[i]*calcvalue))

                    };

                    gx.DrawLines(myPen, curPoint);
                }
            }
            e.Graphics.DrawImageUnscaled(bitmap, 0, 0);
            bitmap.Dispose();
        }


        /// <summary>
        /// Runs every 500 ms on the UI thread. It repaints the graph at once, then polls the
        /// selected device's feature report for stored custom timings.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            pixelResponse.Invoke((MethodInvoker)delegate
            {
                pixelResponse.Refresh();
            });

            if (selectedDevice != null)
            {

                byte[] result = selectedDevice.getFeatureReport();
                if (result != null)
                {
                    if (result[1] == 0x02 && result[2] == 0x02)
                    {
                        UInt16[] parameters = new UInt16[20];
                        // Twenty values are read little-endian from byte 7, two bytes each, so the
                        // report must be at least 47 bytes long.
                        for (int valueIndex = 7, index = 0; index < 20; index++)
                        {
                            parameters[index] = (UInt16)(result[valueIndex + (index * 2)] + (result[valueIndex+ (index * 2) + 1]) * 256);
                        }

                        // Byte 5 picks the slot. Only slots that exist in customTimingsStore, 0 to
                        // 9, are stored; any other slot is ignored.
                        if (result[5] < customTimingsStore.Length)
                        {
                            customTimingsStore[result[5]] = parameters;
                        }


                    }
                }
            }
        }

        /// <summary>
        /// After the user confirms, the bootload request goes to the device, then a 30 ms pause
        /// passes before the updater program starts.
        /// </summary>
        private void bootloadButton_Click(object sender, EventArgs e)
        {
            if (selectedDevice != null)
            {
                DialogResult result = MessageBox.Show("Are you sure you want to upgrade? Pressing 'OK' will start the firmware updater.", "Bootload", MessageBoxButtons.OKCancel);
                if (result == DialogResult.OK)
                {
                    byte[] bootloadRequestData = LB4KHelper.reportDataForBootloading4KLagTester();
                    int report_size = selectedDevice.setFeatureReport(bootloadRequestData);
                    Console.WriteLine(report_size);
                    System.Threading.Thread.Sleep(30);
                    launchUpdater();
                }
            }
        }


        /* Custom resolutions */

        public void sendCustomResolution(UInt16[] parameters, UInt16 slotNumber)
        {
            // Does nothing without a selected device. Otherwise it sends the timings for the given
            // slot and writes the report bytes to the console as a comma-separated list.
            if (selectedDevice != null)
            {
                byte[] dataToSend = LB4KHelper.reportDataForSetCustomResolution(parameters, slotNumber);
                int report_size = selectedDevice.setFeatureReport(dataToSend);
                Console.WriteLine(dataToSend.Length);
                for (int i = 0; i < dataToSend.Length; i++)
                {
                    Console.Write(dataToSend[i]);
                    Console.Write(',');
                }
                Console.WriteLine();

            }
        }

        /// <summary>
        /// Ten slots of custom timings. Each is an empty array until timer1_Tick stores the twenty
        /// values read from the device for that slot.
        /// </summary>
        public ushort[][] customTimingsStore = new ushort[][]
        {
            new ushort[0],new ushort[0],new ushort[0],new ushort[0],new ushort[0],
            new ushort[0],new ushort[0],new ushort[0],new ushort[0],new ushort[0]
        };

        /// <summary>
        /// slotNumber must be below 10. Slots start as empty arrays, not null, so an unfilled slot
        /// returns its empty array through the second path.
        /// </summary>
        public ushort[] getCustomResolution(UInt16 slotNumber)
        {
            if (customTimingsStore[slotNumber] == null)
            {
                Console.WriteLine(String.Format("non obj slotnumber {0}", slotNumber));
                return new ushort[0];
            }
            Console.WriteLine(String.Format("obj slotnumber {0}", slotNumber));
            return customTimingsStore[slotNumber];

        }

        private void launchUpdater()
        {
            // The updater is looked up in the current working directory, which can differ from the
            // directory of the executable.
            string app = Directory.GetCurrentDirectory() + "\\HDMI4k_FirmwareUpdater.exe";
            if (File.Exists(app))
            {
                System.Diagnostics.Process.Start(app);
            }
            else
            {
                MessageBox.Show("Can not find updater program.");
            }
        }

        private void button1_Click_1(object sender, EventArgs e)
        {

        }

        private void customButton_Click(object sender, EventArgs e)
        {

            // The dialog receives this form both through its constructor and through its parent
            // field; ShowDialog blocks until the dialog closes.
            CustomTimings custom = new CustomTimings(this);
            custom.parent = this;
            custom.ShowDialog();
        }

        protected override void Dispose(bool disposing)
        {
            // The form has closed. Stop looking for device events and free resources.

            Win32Usb.UnregisterForUsbEvents(m_UsbEventHandle);
            // Clears the receiver set in CheckForLagTester, detaching the form from the selected
            // device.
            if (selectedDevice != null)
                selectedDevice.m_inputReportReceiver = null;
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls. timer1 starts enabled with a 500 ms interval,
        /// pixelResponse paints through pixelResponse_Paint_1, and customButton starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.selectedDeviceCombo = new System.Windows.Forms.ComboBox();
            this.currentDeviceLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.manufacturerLabel = new System.Windows.Forms.Label();
            this.productLabel = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.vendorIDLabel = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.productIDLabel = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.serialLabel = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.versionNumberLabel = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.lagMeasurementLabel = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.resolutionCombo = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.sendSetReport = new System.Windows.Forms.Button();
            this.pixelResponse = new System.Windows.Forms.Panel();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.bootloadButton = new System.Windows.Forms.Button();
            this.customButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // selectedDeviceCombo
            // 
            this.selectedDeviceCombo.AllowDrop = true;
            this.selectedDeviceCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.selectedDeviceCombo.FormattingEnabled = true;
            this.selectedDeviceCombo.Location = new System.Drawing.Point(112, 12);
            this.selectedDeviceCombo.Name = "selectedDeviceCombo";
            this.selectedDeviceCombo.Size = new System.Drawing.Size(138, 21);
            this.selectedDeviceCombo.TabIndex = 0;
            this.selectedDeviceCombo.SelectedIndexChanged += new System.EventHandler(this.selectedDeviceCombo_SelectedIndexChanged);
            // 
            // currentDeviceLabel
            // 
            this.currentDeviceLabel.AutoSize = true;
            this.currentDeviceLabel.Location = new System.Drawing.Point(12, 15);
            this.currentDeviceLabel.Name = "currentDeviceLabel";
            this.currentDeviceLabel.Size = new System.Drawing.Size(81, 13);
            this.currentDeviceLabel.TabIndex = 2;
            this.currentDeviceLabel.Text = "Current Device:";
            this.currentDeviceLabel.Click += new System.EventHandler(this.currentDeviceLabel_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 49);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Manufacturer:";
            // 
            // manufacturerLabel
            // 
            this.manufacturerLabel.AutoSize = true;
            this.manufacturerLabel.Location = new System.Drawing.Point(109, 49);
            this.manufacturerLabel.Name = "manufacturerLabel";
            this.manufacturerLabel.Size = new System.Drawing.Size(69, 13);
            this.manufacturerLabel.TabIndex = 4;
            this.manufacturerLabel.Text = "manufacturer";
            // 
            // productLabel
            // 
            this.productLabel.AutoSize = true;
            this.productLabel.Location = new System.Drawing.Point(109, 76);
            this.productLabel.Name = "productLabel";
            this.productLabel.Size = new System.Drawing.Size(43, 13);
            this.productLabel.TabIndex = 6;
            this.productLabel.Text = "product";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 76);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(47, 13);
            this.label4.TabIndex = 5;
            this.label4.Text = "Product:";
            this.label4.Click += new System.EventHandler(this.label4_Click);
            // 
            // vendorIDLabel
            // 
            this.vendorIDLabel.AutoSize = true;
            this.vendorIDLabel.Location = new System.Drawing.Point(109, 103);
            this.vendorIDLabel.Name = "vendorIDLabel";
            this.vendorIDLabel.Size = new System.Drawing.Size(51, 13);
            this.vendorIDLabel.TabIndex = 8;
            this.vendorIDLabel.Text = "vendorID";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 103);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(58, 13);
            this.label6.TabIndex = 7;
            this.label6.Text = "Vendor ID:";
            // 
            // productIDLabel
            // 
            this.productIDLabel.AutoSize = true;
            this.productIDLabel.Location = new System.Drawing.Point(109, 130);
            this.productIDLabel.Name = "productIDLabel";
            this.productIDLabel.Size = new System.Drawing.Size(54, 13);
            this.productIDLabel.TabIndex = 15;
            this.productIDLabel.Text = "productID";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 130);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(61, 13);
            this.label8.TabIndex = 14;
            this.label8.Text = "Product ID:";
            // 
            // serialLabel
            // 
            this.serialLabel.AutoSize = true;
            this.serialLabel.Location = new System.Drawing.Point(109, 157);
            this.serialLabel.Name = "serialLabel";
            this.serialLabel.Size = new System.Drawing.Size(31, 13);
            this.serialLabel.TabIndex = 17;
            this.serialLabel.Text = "serial";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(12, 157);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(36, 13);
            this.label10.TabIndex = 16;
            this.label10.Text = "Serial:";
            // 
            // versionNumberLabel
            // 
            this.versionNumberLabel.AutoSize = true;
            this.versionNumberLabel.Location = new System.Drawing.Point(109, 181);
            this.versionNumberLabel.Name = "versionNumberLabel";
            this.versionNumberLabel.Size = new System.Drawing.Size(41, 13);
            this.versionNumberLabel.TabIndex = 19;
            this.versionNumberLabel.Text = "version";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(12, 181);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(45, 13);
            this.label12.TabIndex = 18;
            this.label12.Text = "Version:";
            // 
            // lagMeasurementLabel
            // 
            this.lagMeasurementLabel.AutoSize = true;
            this.lagMeasurementLabel.Location = new System.Drawing.Point(397, 15);
            this.lagMeasurementLabel.Name = "lagMeasurementLabel";
            this.lagMeasurementLabel.Size = new System.Drawing.Size(13, 13);
            this.lagMeasurementLabel.TabIndex = 21;
            this.lagMeasurementLabel.Text = "--";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(363, 15);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(28, 13);
            this.label14.TabIndex = 20;
            this.label14.Text = "Lag:";
            // 
            // resolutionCombo
            // 
            this.resolutionCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.resolutionCombo.FormattingEnabled = true;
            this.resolutionCombo.Location = new System.Drawing.Point(90, 236);
            this.resolutionCombo.Name = "resolutionCombo";
            this.resolutionCombo.Size = new System.Drawing.Size(215, 21);
            this.resolutionCombo.TabIndex = 23;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 239);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 13);
            this.label2.TabIndex = 24;
            this.label2.Text = "Video Format:";
            // 
            // sendSetReport
            // 
            this.sendSetReport.Location = new System.Drawing.Point(316, 236);
            this.sendSetReport.Name = "sendSetReport";
            this.sendSetReport.Size = new System.Drawing.Size(98, 22);
            this.sendSetReport.TabIndex = 25;
            this.sendSetReport.Text = "Set Format";
            this.sendSetReport.UseVisualStyleBackColor = true;
            this.sendSetReport.Click += new System.EventHandler(this.sendSetReport_Click);
            // 
            // pixelResponse
            // 
            this.pixelResponse.BackColor = System.Drawing.SystemColors.WindowText;
            this.pixelResponse.Location = new System.Drawing.Point(334, 49);
            this.pixelResponse.Name = "pixelResponse";
            this.pixelResponse.Size = new System.Drawing.Size(351, 154);
            this.pixelResponse.TabIndex = 26;
            this.pixelResponse.Paint += new System.Windows.Forms.PaintEventHandler(this.pixelResponse_Paint_1);
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // bootloadButton
            // 
            this.bootloadButton.Location = new System.Drawing.Point(515, 236);
            this.bootloadButton.Name = "bootloadButton";
            this.bootloadButton.Size = new System.Drawing.Size(217, 22);
            this.bootloadButton.TabIndex = 27;
            this.bootloadButton.Text = "Bootload Device For Firmware Upgrade";
            this.bootloadButton.UseVisualStyleBackColor = true;
            this.bootloadButton.Click += new System.EventHandler(this.bootloadButton_Click);
            // 
            // customButton
            // 
            this.customButton.Location = new System.Drawing.Point(428, 236);
            this.customButton.Name = "customButton";
            this.customButton.Size = new System.Drawing.Size(73, 22);
            this.customButton.TabIndex = 28;
            this.customButton.Text = "Custom...";
            this.customButton.UseVisualStyleBackColor = true;
            this.customButton.Visible = false;
            this.customButton.Click += new System.EventHandler(this.customButton_Click);
            // 
            // LagTester4K_Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(744, 272);
            this.Controls.Add(this.customButton);
            this.Controls.Add(this.bootloadButton);
            this.Controls.Add(this.pixelResponse);
            this.Controls.Add(this.sendSetReport);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.resolutionCombo);
            this.Controls.Add(this.lagMeasurementLabel);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.versionNumberLabel);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.serialLabel);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.productIDLabel);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.vendorIDLabel);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.productLabel);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.manufacturerLabel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.currentDeviceLabel);
            this.Controls.Add(this.selectedDeviceCombo);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(760, 311);
            this.MinimumSize = new System.Drawing.Size(760, 311);
            this.Name = "LagTester4K_Form";
            this.Text = "4K Lag Tester Configuration V4.5";
            this.Load += new System.EventHandler(this.LagTester4K_Form_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Owns timer1, so disposing it in Dispose also disposes the timer.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox selectedDeviceCombo;
        private System.Windows.Forms.Label currentDeviceLabel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label manufacturerLabel;
        private System.Windows.Forms.Label productLabel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label vendorIDLabel;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label productIDLabel;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label serialLabel;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label versionNumberLabel;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label lagMeasurementLabel;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox resolutionCombo;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button sendSetReport;
        private System.Windows.Forms.Panel pixelResponse;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Button bootloadButton;
        private System.Windows.Forms.Button customButton;

    }
}
