using System;

namespace Obnevio.UI
{
    /// <summary>
    /// Values 0 to 2 name menus. Commands start at 500 for the basic menu, 510 for the edit menu
    /// and 520 for annotation actions.
    /// </summary>
    [Obsolete("Not really obsolete, make sure values match http://repo.example/svn/parts/TextControl/Trunk/TextCtrlDefs.h")]
    public enum TextContextID
    {
        ViewMenu = 0,
        EditMenu = 1,
        AnnotMenu = 2,

        // The basic menu
        EditText = 500,         // switch to edit
        Highlight = 501,
        Redaction = 502,
        Strikeout = 503,
        Underline = 504,
        LinkAllToImage = 505,
        Font = 506,

        // The edit menu
        ViewText = 510,         // switch to view
        Cut = 511,
        Copy = 512,
        Paste = 513,
        SelectAll = 514,        // Select all
        CancelEdit = 515,       // Cancel edit (revert)
        AnnotDelete = 520,      // Delete the selected annotation
        AnnotColor = 521,       // Change the color of the annotation
        LinkOneToImage = 522    // Link just this annotation to the image
    }
}
