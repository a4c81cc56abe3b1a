// Stand-in of WSANative's (CI) picker types, the part of the plugin that src/CI/WSANative lacks: the members src/ calls, written from those callers.
namespace CI.WSANative.Pickers
{
	public enum WSAPickerViewMode { List, Thumbnail }

	public enum WSAPickerLocationId
	{
		DocumentsLibrary, ComputerFolder, Desktop, Downloads, HomeGroup, MusicLibrary, PicturesLibrary
	}

	// A file that a picker gave: its full path and its name.
	public class WSAStorageFile
	{
		public string Path { get; private set; }
		public string Name { get; private set; }
	}
}
