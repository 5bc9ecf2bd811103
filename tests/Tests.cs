/*
 * Each test backs the device with a temporary file holding the first bytes of 1 to 6, with block
 * sizes 2, 1 and 3. The tests check reading in order, stopping at a short block, a missing device
 * and calling Dispose twice.
 */
#:project ../src/ShellAtmelDll.csproj
#:package xunit.v3@4.0.3
using Xunit;

public class ShellAtmelDllTests
{
	private static ShellAtmelDll Device(int length)
	{
		string path = Path.GetTempFileName();
		// Six bytes fill the blocks exactly as {1,2}, {3}, {4,5,6}, while one byte already leaves
		// the first 2-byte block short.
		File.WriteAllBytes(path, new byte[] { 1, 2, 3, 4, 5, 6 }[..length]);
		return new ShellAtmelDll(path) { sizePK = 2, sizeMTK = 1, sizeKey = 3 };
	}

	[Fact]
	public void ReadsTheThreeBlocksInOrder()
	{
		using ShellAtmelDll device = Device(6);
		Assert.True(device.OpenPipe_());
		Assert.Equal(0, device.ReadAllConfDev_());
		Assert.Equal(new byte[] { 1, 2 }, device.bufferBytesPK);
		Assert.Equal(new byte[] { 3 }, device.bufferBytesMTK);
		Assert.Equal(new byte[] { 4, 5, 6 }, device.bufferBytesKey);
		Assert.True(device.ClosePipe_());
	}

	[Fact]
	public void StopsAtAShortBlock()
	{
		using ShellAtmelDll device = Device(1);
		device.OpenPipe_();
		Assert.NotEqual(0, device.ReadAllConfDev_());
		// Reading stops at the failed first block, so the later buffers are expected to stay null.
		Assert.Null(device.bufferBytesMTK);
		Assert.Null(device.bufferBytesKey);
	}

	[Fact]
	public void MissingDeviceDoesNotOpen()
	{
		using ShellAtmelDll device = new(Path.GetRandomFileName());
		Assert.False(device.OpenPipe_());
	}

	[Fact]
	public void DisposeTwice()
	{
		ShellAtmelDll device = Device(6);
		device.OpenPipe_();
		device.ReadAllConfDev_();
		device.Dispose();
		device.Dispose();
		Assert.Null(device.bufferBytesPK);
	}
}
