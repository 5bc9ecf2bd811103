// Stand-in for the native USB pipe library CFCPipeUSB and the device behind it, which can't be had here:
// the device is the file that the pipe's name points at, and reading the pipe reads that file in order.
public struct CFCPipeUSB
{
}

public static unsafe class Module1
{
	private static Dictionary<nint, FileStream> files = new();

	public static CFCPipeUSB* @new()
	{
		return (CFCPipeUSB*)System.Runtime.InteropServices.NativeMemory.Alloc(1);
	}

	public static void delete(CFCPipeUSB* link)
	{
		close(link);
		System.Runtime.InteropServices.NativeMemory.Free(link);
	}

	public static int open(CFCPipeUSB* link, sbyte* name)
	{
		string path = new string(name);
		if (!File.Exists(path))
		{
			return 1;
		}
		files[(nint)link] = File.OpenRead(path);
		return 0;
	}

	public static int close(CFCPipeUSB* link)
	{
		if (!files.Remove((nint)link, out FileStream file))
		{
			return 1;
		}
		file.Dispose();
		return 0;
	}

	public static int read(CFCPipeUSB* link, byte[] buffer)
	{
		if (!files.TryGetValue((nint)link, out FileStream file))
		{
			return 1;
		}
		return file.ReadAtLeast(buffer, buffer.Length, false) == buffer.Length ? 0 : 2;
	}
}
