/*
 * Declares the byte-backed enums for connection state, pocket kind and status-flag category, plus
 * the event handler delegate signatures. Every delegate takes a sender and an argument object;
 * most share VXEventArgs.
 */
namespace PRIRENIX.VX.OprS
{
	/// <summary>
	/// Stored as a byte, so each value fits in one byte; Unknown (3) is distinct from Disconnected
	/// (0).
	/// </summary>
	public enum VXStates : byte
	{
		Disconnected	= 0,
		Idle				= 1,
		Busy				= 2,
		Unknown			= 3
	}

	public enum VXPocketTypes : byte
	{
		None	= 0,
		Pocket	= 1,
		Return	= 2
	}

	public  enum SM_StatusFlagTypes : byte
	{
		All						= 0,
		Connection				= 1,
		Msg_NewDoc				= 2,
		Msg_SetItemOutput		= 3,
		Msg_DocComplete			= 4,
		Msg_Exception			= 5
	}

	public delegate void VXEv_ConnectedHandler(object sender, VXEventArgs e);

	public delegate void VXEv_DebugHandler(object sender, VXEventArgs e);

	public delegate void VXEv_DevStatChangedHandler(object sender, VXEventArgs e);

	public delegate void VXEv_DocMsgOutputHandler(object sender, VXEventArgs e);

	public delegate void VXEv_DocNewHandler(object sender, VXEventArgs e);

	public delegate void VXEv_DocReadyHandler(object sender, VXEventArgs e);

	/// <summary>
	/// Only the two error delegates take their own argument types, VXEventArgsErrApi and
	/// VXEventArgsErr.
	/// </summary>
	public delegate void VXEv_ErrorApiHandler(object sender, VXEventArgsErrApi e);

	public delegate void VXEv_ErrorHandler(object sender, VXEventArgsErr e);

	public delegate void VXEv_ExceptionHandler(object sender, VXEventArgs e);
}
