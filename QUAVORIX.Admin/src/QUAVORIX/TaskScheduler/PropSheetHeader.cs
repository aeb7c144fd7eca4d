/*
 * Mirrors a Win32 property sheet header. It relies on the default sequential layout, so field
 * order and types must match the native structure, and dwSize should carry its size.
 */
using System;

namespace QUAVORIX.TaskScheduler;

internal struct PropSheetHeader
{
	public uint dwSize;

	public uint dwFlags;

	public IntPtr hwndParent;

	public IntPtr hInstance;

	public IntPtr hIcon;

	public string pszCaption;

	public uint nPages;

	public uint nStartPage;

	public IntPtr phpage;

	public IntPtr pfnCallback;

	public IntPtr hbmWatermark;

	public IntPtr hplWatermark;

	public IntPtr hbmHeader;
}
