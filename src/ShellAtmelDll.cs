public partial class ShellAtmelDll : System.IDisposable
{
	public byte[] bufferBytes;

	public byte[] bufferBytesPK;

	public byte[] bufferBytesMTK;

	public byte[] bufferBytesKey;

	/// <summary>
	/// Native pipe object created in the constructor with Module1.@new and passed to every open,
	/// close and read call; ReleaseResources deletes it.
	/// </summary>
	private unsafe CFCPipeUSB* m_pUSBLibrary;

	private static int mtkPlus = 66;

	public ushort sizeTransfer;

	public string nameDevice;

	public uint writtenBytes;

	public short countCycle_;

	public ushort sizePK;

	public ushort sizeMTK;

	public ushort sizeKey;

	/// <summary>
	/// Unmanaged ANSI copy of the device name, made with Marshal.StringToHGlobalAnsi, passed to
	/// Module1.open.
	/// </summary>
	private unsafe sbyte* nameDeviceStels;

	private unsafe void ReleaseResources()
	{
		if (bufferBytes != null)
		{
			bufferBytes = null;
		}
		if (bufferBytesPK != null)
		{
			bufferBytesPK = null;
		}
		if (bufferBytesMTK != null)
		{
			bufferBytesMTK = null;
		}
		if (bufferBytesKey != null)
		{
			bufferBytesKey = null;
		}
		if (m_pUSBLibrary != null)
		{
			// Setting the pointer to null afterwards means a second Dispose does not delete it
			// twice.
			Module1.delete(m_pUSBLibrary);
			m_pUSBLibrary = null;
		}
	}

	/// <summary>
	/// A native result of 0 means the pipe opened.
	/// </summary>
	public unsafe bool OpenPipe_()
	{
		if (Module1.open(m_pUSBLibrary, nameDeviceStels) == 0)
		{
			return true;
		}
		return false;
	}

	public unsafe bool ClosePipe_()
	{
		return Module1.close(m_pUSBLibrary) == 0;
	}

	/// <summary>
	/// Reads the PK, MTK and key blocks in that order and stops at the first nonzero code; for
	/// example, if the MTK read returns 5, the key block is not read and 5 is returned.
	/// </summary>
	public ushort ReadAllConfDev_()
	{
		ushort code = ReadOnlyPK_();
		if (code != 0)
		{
			return code;
		}
		else
		{
			code = ReadOnlyMTK_();
			if (code != 0)
			{
				return code;
			}
			else
			{
				code = ReadOnlyKey_();
				if (code != 0)
				{
					return code;
				}
				else
				{
					return 0;
				}
			}
		}
	}

	/// <summary>
	/// When disposing is false, nothing is released.
	/// </summary>
	protected virtual void Dispose(bool disposing)
	{
		if (disposing)
		{
			ReleaseResources();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		System.GC.SuppressFinalize(this);
	}

	public unsafe ShellAtmelDll(string name)
	{
		nameDevice = name;
		nameDeviceStels = (sbyte*)System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(name);
		m_pUSBLibrary = Module1.@new();
	}

	public ushort ReadOnlyPK_()
	{
		return ReadBlock(ref bufferBytesPK, sizePK);
	}

	public ushort ReadOnlyMTK_()
	{
		return ReadBlock(ref bufferBytesMTK, sizeMTK);
	}

	public ushort ReadOnlyKey_()
	{
		return ReadBlock(ref bufferBytesKey, sizeKey);
	}

	/// <summary>
	/// Replaces the buffer with a new array of size bytes before reading, so the matching size
	/// field must be set first.
	/// </summary>
	private unsafe ushort ReadBlock(ref byte[] buffer, ushort size)
	{
		buffer = new byte[size];
		return (ushort)Module1.read(m_pUSBLibrary, buffer);
	}
}
