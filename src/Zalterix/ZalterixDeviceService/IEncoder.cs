namespace Zalterix.ZalterixDeviceService {
	/// <summary>
	/// Converts an object into a string - used for streaming over TCP, writing into
	/// files, etc.
	/// </summary>
	public interface IEncoder {
		/// <summary>
		/// Encodes the object
		/// </summary>
		/// <param name="o">The object</param>
		/// <returns>byte[] The encoded object</returns>
		byte[] encode(object o);
	} //interface
}
