/*
 * Declares compressing a string with Ionic.Zip, either into a file at a given output path or into
 * a byte array.
 */
using Ionic.Zip;

internal interface IZipService : IServiceBase {
	void CompressStringToFile(string data, string filename, string outFilepath);

	byte[] CompressString(string str);
}
