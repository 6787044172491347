using System.IO;

namespace Zalterix.ZalterixDeviceService
{
	/// <summary>
	/// Interface for the algorithm that can carve one package after the other from a continous stream
	/// of bytes.
	/// </summary>
	public interface IFramer
	{
		/// <summary>
		/// Frames a next frame from the stream
		/// </summary>
		/// <param name="input">The stream to read from.</param>
		/// <returns>The next frame.</returns>
		byte[] nextToken(System.IO.Stream input);

		/// <summary>
		/// Finds the next token in the given input and removes it from the input buffer.
		/// 
		/// When no token is found, the given string reference is set to null.
		/// </summary>
		/// <param name="input">The input to search through.</param>
		/// <returns>The next token.</returns>
		string nextToken(ref string input);
	} //IFramer
} //ns
