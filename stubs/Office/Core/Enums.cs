// Stand-in for the enumerations of the Office type library (office.dll, namespace Microsoft.Office.Core)
// that the parts use; values as in the type library.
namespace Microsoft.Office.Core
{
    public enum MsoTriState { msoTrue = -1, msoFalse = 0, msoCTrue = 1, msoTriStateToggle = -3, msoTriStateMixed = -2 }

    public enum MsoShapeType
    {
        msoShapeTypeMixed = -2, msoAutoShape = 1, msoCallout = 2, msoChart = 3, msoComment = 4, msoFreeform = 5,
        msoGroup = 6, msoEmbeddedOLEObject = 7, msoFormControl = 8, msoLine = 9, msoLinkedOLEObject = 10,
        msoLinkedPicture = 11, msoOLEControlObject = 12, msoPicture = 13, msoPlaceholder = 14, msoTextEffect = 15,
        msoMedia = 16, msoTextBox = 17, msoScriptAnchor = 18, msoTable = 19, msoCanvas = 20, msoDiagram = 21,
        msoInk = 22, msoInkComment = 23, msoIgxGraphic = 24
    }

    /// <summary>
    /// Only some of the type library's shapes are listed, so a value from a real host with no
    /// member here prints as its number.
    /// </summary>
    public enum MsoAutoShapeType
    {
        msoShapeMixed = -2, msoShapeNotPrimitive = 138, msoShapeRectangle = 1, msoShapeParallelogram = 2, msoShapeTrapezoid = 3,
        msoShapeDiamond = 4, msoShapeRoundedRectangle = 5, msoShapeOctagon = 6, msoShapeIsoscelesTriangle = 7,
        msoShapeRightTriangle = 8, msoShapeOval = 9, msoShapeHexagon = 10, msoShapeCross = 11, msoShapeRegularPentagon = 12,
        msoShapeCan = 13, msoShapeCube = 14, msoShapeBevel = 15, msoShapeFoldedCorner = 16, msoShapeSmileyFace = 17,
        msoShapeDonut = 18, msoShapeNoSymbol = 19, msoShapeBlockArc = 20, msoShapeHeart = 21, msoShapeLightningBolt = 22,
        msoShapeSun = 23, msoShapeMoon = 24, msoShapeArc = 25, msoShapeDoubleBracket = 26, msoShapeDoubleBrace = 27,
        msoShapePlaque = 28, msoShapeLeftBracket = 29, msoShapeRightBracket = 30, msoShapeLeftBrace = 31, msoShapeRightBrace = 32,
        msoShapeRightArrow = 33, msoShapeLeftArrow = 34, msoShapeUpArrow = 35, msoShapeDownArrow = 36,
        msoShapeLeftRightArrow = 37, msoShapeUpDownArrow = 38, msoShapeQuadArrow = 39, msoShapeLeftRightUpArrow = 40,
        msoShapeBentArrow = 41, msoShapeUTurnArrow = 42, msoShapeLeftUpArrow = 43, msoShapeBentUpArrow = 44,
        msoShapeCurvedRightArrow = 45, msoShapeCurvedLeftArrow = 46, msoShapeCurvedUpArrow = 47, msoShapeCurvedDownArrow = 48,
        msoShapeStripedRightArrow = 49, msoShapeNotchedRightArrow = 50, msoShapePentagon = 51, msoShapeChevron = 52,
        msoShapeRightArrowCallout = 53, msoShapeLeftArrowCallout = 54, msoShapeUpArrowCallout = 55, msoShapeDownArrowCallout = 56,
        msoShapeLeftRightArrowCallout = 57, msoShapeUpDownArrowCallout = 58, msoShapeQuadArrowCallout = 59, msoShapeCircularArrow = 60,
        msoShapeWave = 103, msoShapeDoubleWave = 104, msoShapeRectangularCallout = 105, msoShapeRoundedRectangularCallout = 106,
        msoShapeOvalCallout = 107, msoShapeCloudCallout = 108, msoShapeActionButtonCustom = 125, msoShapeActionButtonHome = 126,
        msoShapeActionButtonHelp = 127, msoShapeActionButtonInformation = 128, msoShapeActionButtonForwardorNext = 129,
        msoShapeActionButtonBackorPrevious = 130, msoShapeActionButtonEnd = 131, msoShapeActionButtonBeginning = 132,
        msoShapeActionButtonReturn = 133, msoShapeActionButtonDocument = 134, msoShapeActionButtonSound = 135,
        msoShapeActionButtonMovie = 136, msoShapeLeftCircularArrow = 176, msoShapeLeftRightCircularArrow = 177
    }

    /// <summary>
    /// Only a few languages are listed here, where the type library has many more.
    /// </summary>
    public enum MsoLanguageID
    {
        msoLanguageIDMixed = -2, msoLanguageIDNone = 0, msoLanguageIDArabic = 1025, msoLanguageIDTraditionalChinese = 1028,
        msoLanguageIDEnglishUS = 1033, msoLanguageIDJapanese = 1041, msoLanguageIDKorean = 1042, msoLanguageIDPolish = 1045,
        msoLanguageIDThai = 1054, msoLanguageIDFarsi = 1065, msoLanguageIDSimplifiedChinese = 2052
    }

    public enum MsoTextOrientation
    {
        msoTextOrientationMixed = -2, msoTextOrientationHorizontal = 1, msoTextOrientationUpward = 2,
        msoTextOrientationDownward = 3, msoTextOrientationVerticalFarEast = 4, msoTextOrientationVertical = 5,
        msoTextOrientationHorizontalRotatedFarEast = 6
    }

    public enum MsoAutomationSecurity { msoAutomationSecurityLow = 1, msoAutomationSecurityByUI = 2, msoAutomationSecurityForceDisable = 3 }

    public enum MsoCalloutAngleType { msoCalloutAngleMixed = -2, msoCalloutAngleAutomatic = 1, msoCalloutAngle30 = 2, msoCalloutAngle45 = 3, msoCalloutAngle60 = 4, msoCalloutAngle90 = 5 }

    public enum MsoCalloutType { msoCalloutMixed = -2, msoCalloutOne = 1, msoCalloutTwo = 2, msoCalloutThree = 3, msoCalloutFour = 4 }

    /// <summary>
    /// Only a handful of the type library's preset text effect shapes are listed.
    /// </summary>
    public enum MsoPresetTextEffectShape { msoTextEffectShapeMixed = -2, msoTextEffectShapePlainText = 1, msoTextEffectShapeStop = 2, msoTextEffectShapeArchDownCurve = 10 }

    /// <summary>
    /// Only the first numbered reflection type is listed; the type library has further numbered
    /// types.
    /// </summary>
    public enum MsoReflectionType { msoReflectionTypeMixed = -2, msoReflectionTypeNone = 0, msoReflectionType1 = 1 }

    public enum MsoArrowheadStyle
    {
        msoArrowheadStyleMixed = -2, msoArrowheadNone = 1, msoArrowheadTriangle = 2, msoArrowheadOpen = 3,
        msoArrowheadStealth = 4, msoArrowheadDiamond = 5, msoArrowheadOval = 6
    }

    public enum MsoLineStyle { msoLineStyleMixed = -2, msoLineSingle = 1, msoLineThinThin = 2, msoLineThinThick = 3, msoLineThickThin = 4, msoLineThickBetweenThin = 5 }

    public enum MsoLineDashStyle { msoLineDashStyleMixed = -2, msoLineSolid = 1, msoLineSquareDot = 2, msoLineRoundDot = 3, msoLineDash = 4, msoLineDashDot = 5, msoLineDashDotDot = 6, msoLineLongDash = 7, msoLineLongDashDot = 8 }

    public enum MsoFillType { msoFillMixed = -2, msoFillSolid = 1, msoFillPatterned = 2, msoFillGradient = 3, msoFillTextured = 4, msoFillBackground = 5, msoFillPicture = 6 }

    public enum MsoColorType { msoColorTypeMixed = -2, msoColorTypeRGB = 1, msoColorTypeScheme = 2 }
}

namespace Microsoft.Office.Core
{
    public enum MsoOrientation { msoOrientationMixed = -2, msoOrientationHorizontal = 1, msoOrientationVertical = 2 }
}

namespace Microsoft.Office.Core
{
    public enum MsoCalloutDropType { msoCalloutDropMixed = -2, msoCalloutDropCustom = 1, msoCalloutDropTop = 2, msoCalloutDropCenter = 3, msoCalloutDropBottom = 4 }
    public enum MsoVerticalAnchor { msoVerticalAnchorMixed = -2, msoAnchorTop = 1, msoAnchorTopBaseline = 2, msoAnchorMiddle = 3, msoAnchorBottom = 4, msoAnchorBottomBaseLine = 5 }
    public enum MsoHorizontalAnchor { msoHorizontalAnchorMixed = -2, msoAnchorNone = 1, msoAnchorCenter = 2 }
}
