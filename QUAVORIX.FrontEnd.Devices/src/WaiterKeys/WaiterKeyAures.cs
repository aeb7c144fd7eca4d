/*
 * Reads a waiter key over a serial port on a PollTimer. On each tick PollReader first asks
 * KeyDequeueEvent whether to skip. Otherwise GetFrame collects one text line that starts with byte
 * 1 and ends with CR LF. PollReader then raises KeyEvent with that text, or with an empty
 * KeyNumber when the line equals the configured run of '0' characters. Every complete frame raises
 * an event, even if the key is unchanged.
 */
using System;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.WaiterKeys
{
	public class WaiterKeyAures : IWaiterKeyReader
	{
		public event WaiterKeyReaderEvent KeyEvent;

		public event WaiterKeyDequeueEvent KeyDequeueEvent;

		private SerialPort port;

		private PollTimer timer;

		private string keyNumber;

		private string keyRemovedSequence;

		public string KeyNumber => keyNumber;

		public WaiterKeyAures(IniValue param)
		{
			port = new SerialPort(param.ValueOf("Port"), "Waiter key Aures");
			keyNumber = "";
			// The setting gives the number of zeros; for example, 6 yields "000000", and a missing
			// value yields ten.
			string text = param.ValueOf("KeyRemovedSequenceLength");
			if (!string.IsNullOrEmpty(text))
			{
				keyRemovedSequence = new string('0', Convert.ToInt32(text));
			}
			else
			{
				keyRemovedSequence = "0000000000";
			}
			timer = new PollTimer(PollReader, this, port.DeviceName, 10, 100);
			Trace.Log("{0} created on {1}", port.DeviceName, port.PortParameters);
		}

		~WaiterKeyAures()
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
			data = null;
			// The start byte 1 itself is not stored in data.
			if (port.WaitFor(out char chr, 0, '\u0001'))
			{
				data = "";
				do
				{
					// A read that times out drops the frame; otherwise the loop runs until a CR
					// arrives.
					if (!port.Read(out chr, 100))
					{
						data = null;
						return false;
					}
					if (chr != '\r')
					{
						data += chr;
					}
				}
				while (chr != '\r');
				// A CR not followed by LF discards the whole frame.
				if (!port.WaitFor(out chr, 100, '\n'))
				{
					data = null;
				}
			}
			return data != null;
		}

		private void PollReader(object state)
		{
			// A true result skips the tick and leaves any pending bytes on the port for a later
			// tick.
			if (KeyDequeueEvent())
			{
				return;
			}
			if (!GetFrame(out var data))
			{
				return;
			}
			Trace.TrcFull("AURES: '{0}'", data);
			if (data == keyRemovedSequence)
			{
				Trace.Log("Waiter key removed");
				keyNumber = "";
			}
			else
			{
				keyNumber = data;
				Trace.Log("Waiter key {0} inserted", keyNumber);
			}
			KeyEvent(new WaiterKeyInfo(keyNumber));
		}
	}
}
