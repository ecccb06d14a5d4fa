using System;

namespace PriData
{
	/// <summary>
	/// One message of a MIDI track as the ring tone editor reads it from the Midifile control:
	/// its delta time in ticks, status and data bytes, and its time in seconds from the start.
	/// </summary>
	public struct MidiNote
	{
		public int deltaTime;
		public byte byteMessage;
		public byte byteData1;
		public byte byteData2;
		public double actualTime;
		public double lastDeltaTime;
		public string strStatus;
	}
}
