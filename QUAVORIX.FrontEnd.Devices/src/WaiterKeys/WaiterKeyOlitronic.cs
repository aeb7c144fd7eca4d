/*
 * Polls a serial waiter-key reader that sends a five-byte header 1, 1, 22, 65, 87 followed by a
 * six-byte key id. GetFrame turns the id into twelve hex digits. PollReader maps the all-zero id
 * to an empty key and raises KeyEvent only when the key differs from the previous reading.
 * KeyDequeueEvent is checked first and can skip a tick.
 */
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.WaiterKeys
{
	public class WaiterKeyOlitronic : IWaiterKeyReader
	{
		public event WaiterKeyReaderEvent KeyEvent;

		public event WaiterKeyDequeueEvent KeyDequeueEvent;

		private SerialPort port;

		private PollTimer timer;

		private string keyNumber;

		public string KeyNumber => keyNumber;

		public WaiterKeyOlitronic(IniValue param)
		{
			port = new SerialPort(param.ValueOf("Port"), "Waiter key Olitronic");
			keyNumber = "";
			timer = new PollTimer(PollReader, this, port.DeviceName, 10, 100);
			Trace.Log("{0} created on {1}", port.DeviceName, port.PortParameters);
		}

		~WaiterKeyOlitronic()
		{
			Close();
		}

		public void Close()
		{
			if (timer != null)
			{
				timer.Dispose();
			}
			if (port != null)
			{
				port.Close();
			}
			timer = null;
			port = null;
		}

		public void Enable()
		{
			timer.Start();
		}

		public void Disable()
		{
			timer.Stop();
		}

		private bool GetFrame(out string data)
		{
			data = "";
			// The header must match byte for byte, with each later byte arriving within 50 of the
			// WaitFor timeout; any mismatch or timeout drops the frame.
			if (port.WaitFor(out byte chr, 0, 1) && port.WaitFor(out chr, 50, 1) && port.WaitFor(out chr, 50, 22) && port.WaitFor(out chr, 50, 65) && port.WaitFor(out chr, 50, 87))
			{
				for (int i = 0; i < 6; i++)
				{
					if (!port.Read(out chr, 50))
					{
						return false;
					}
					// Bytes 00 1A 2B 3C 4D 5E become "001A2B3C4D5E".
					data = data + chr.ToString("X2");
				}
				return true;
			}
			return false;
		}

		private void PollReader(object state)
		{
			if (KeyDequeueEvent())
			{
				return;
			}
			if (!GetFrame(out var data))
			{
				return;
			}
			Trace.TrcFull("Olitronic:'{0}'", data);
			// Mapping the all-zero id to "" makes removal compare equal to the initial empty
			// keyNumber, so no event is raised when there is no key at start-up.
			if (data == "000000000000")
			{
				data = "";
			}
			if (data != keyNumber)
			{
				keyNumber = data;
				if (keyNumber == "")
				{
					Trace.Log("Waiter key removed");
				}
				else
				{
					Trace.Log("Waiter key {0} inserted", keyNumber);
				}
				KeyEvent(new WaiterKeyInfo(keyNumber));
			}
		}
	}
}
