// Stand-in of the Runtime Level Editor's LE_EObjectEditMode: the members src/ calls, written from those callers.

// How an object's edit handle works; NO_EDIT removes the handle. Global namespace, as src/ names it.
public enum LE_EObjectEditMode { NO_EDIT, MOVE, ROTATE, SCALE, SMART }
