/*
 * Opens the device named in args[0], reads three blocks sized by args[1] to args[3], and prints
 * the read code and each block in hex.
 */
#:project ../src/ShellAtmelDll.csproj
using ShellAtmelDll device = new(args[0]);
device.sizePK = ushort.Parse(args[1]);
device.sizeMTK = ushort.Parse(args[2]);
device.sizeKey = ushort.Parse(args[3]);
if (!device.OpenPipe_())
{
	Console.WriteLine("The pipe to " + args[0] + " did not open.");
	return 1;
}
Console.WriteLine("Code: " + device.ReadAllConfDev_());
foreach (byte[] block in new[] { device.bufferBytesPK, device.bufferBytesMTK, device.bufferBytesKey })
{
	// A block left null prints as an empty line.
	Console.WriteLine(Convert.ToHexString(block ?? []));
}
device.ClosePipe_();
return 0;
