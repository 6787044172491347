namespace Zalterix.ZalterixDeviceService {
	/// <summary>
	/// Converts an object of one type into an object of a different type.
	/// </summary>
	public interface IDecoder {
		/// <summary>
		/// ZalterixDecoder returns null when any required block is missing.
		/// </summary>
		object decode(System.IO.Stream source);
		object decode(byte[] packet);
	} //interface
}
