namespace Obnevio.UI
{
    // The image viewer control's constants, as the display code names them. Their values are
    // the ones the display's own enums (ImageAnnotationType, ImageAnnotationDrawProperty,
    // ImageControlDisplayFlags) give the same things.

    public enum WelveRixAnnType
    {
        rect = 13,
        ellipse = 19
    }

    public enum WelveRixAnnStyleProperty
    {
        AnnPropLineWidth = 2,
        AnnPropLineColor = 3,
        AnnPropShadowStyle = 17
    }

    [System.Flags]
    public enum WelveRixDispFlag
    {
        DISP_FLAG_MIRROR = 0x4
    }

    public enum WelveRixEditMode { }
    public enum WelveRixFilterMode { }
    public enum WelveRixGamma { }
    public enum WelveRixGridAndRulors { }
    public enum WelveRixNegative { }
    public enum WelveRixPlunge { }
    public enum WelveRixPointerStyle { }
    public enum WelveRixRedaRectFlag { }
    public enum WelveRixReleaseMode { }
    public enum WelveRixRectType { }
    public enum WelveRixRotationAngle { }
    public enum WelveRixSetProp { }
    public enum WelveRixToolMode { }
}

namespace Obnevio.UI
{
    /// <summary>
    /// The items the image view adds to the viewer's context menu, by the viewer's own command ids
    /// (008's ImageContextID), so that the viewer carries them out itself.
    /// </summary>
    public enum ContextMenuIndexes : short
    {
        ZoomIn = 300,
        ZoomOut = 301,
        ZoomFitWidth = 302,
        ZoomFitHeight = 303
    }
}
