// Stand-in for the enumerations of the PowerPoint type library (Microsoft.Office.Interop.PowerPoint)
// that the parts use; values as in the type library.
namespace Microsoft.Office.Interop.PowerPoint
{
    public enum PpAlertLevel { ppAlertsNone = 1, ppAlertsAll = 2 }

    /// <summary>
    /// Only the first seven sizes are listed; PowerPoint defines further paper and screen sizes
    /// after these.
    /// </summary>
    public enum PpSlideSizeType
    {
        ppSlideSizeOnScreen = 1, ppSlideSizeLetterPaper = 2, ppSlideSizeA4Paper = 3, ppSlideSize35MM = 4,
        ppSlideSizeOverhead = 5, ppSlideSizeBanner = 6, ppSlideSizeCustom = 7
    }

    public enum PpSlideShowAdvanceMode { ppSlideShowManualAdvance = 1, ppSlideShowUseSlideTimings = 2, ppSlideShowRehearseNewTimings = 3 }

    public enum PpAdvanceMode { ppAdvanceModeMixed = -2, ppAdvanceOnClick = 1, ppAdvanceOnTime = 2 }

    public enum PpAutoSize { ppAutoSizeMixed = -2, ppAutoSizeNone = 0, ppAutoSizeShapeToFitText = 1 }

    public enum PpBulletType { ppBulletMixed = -2, ppBulletNone = 0, ppBulletUnnumbered = 1, ppBulletNumbered = 2, ppBulletPicture = 3 }

    /// <summary>
    /// Only the letter and Roman or Arabic numeral styles are listed; the type library has further
    /// styles for other scripts.
    /// </summary>
    public enum PpNumberedBulletStyle
    {
        ppBulletStyleMixed = -2, ppBulletAlphaLCPeriod = 0, ppBulletAlphaUCPeriod = 1, ppBulletArabicParenRight = 2,
        ppBulletArabicPeriod = 3, ppBulletRomanLCParenBoth = 4, ppBulletRomanLCParenRight = 5, ppBulletRomanLCPeriod = 6,
        ppBulletRomanUCPeriod = 7, ppBulletAlphaLCParenBoth = 8, ppBulletAlphaLCParenRight = 9, ppBulletAlphaUCParenBoth = 10,
        ppBulletAlphaUCParenRight = 11, ppBulletArabicParenBoth = 12, ppBulletArabicPlain = 13, ppBulletRomanUCParenBoth = 14,
        ppBulletRomanUCParenRight = 15
    }

    public enum PpColorSchemeIndex
    {
        ppSchemeColorMixed = -2, ppNotSchemeColor = 0, ppBackground = 1, ppForeground = 2, ppShadow = 3, ppTitle = 4,
        ppFill = 5, ppAccent1 = 6, ppAccent2 = 7, ppAccent3 = 8
    }

    public enum PpExportMode { ppRelativeToSlide = 1, ppClipRelativeToSlide = 2, ppScaleToFit = 3, ppScaleXY = 4 }

    public enum PpShapeFormat
    {
        ppShapeFormatGIF = 0, ppShapeFormatJPG = 1, ppShapeFormatPNG = 2, ppShapeFormatBMP = 3, ppShapeFormatWMF = 4, ppShapeFormatEMF = 5
    }

    public enum PpMediaType { ppMediaTypeMixed = -2, ppMediaTypeOther = 1, ppMediaTypeSound = 2, ppMediaTypeMovie = 3 }

    public enum PpMouseActivation { ppMouseClick = 1, ppMouseOver = 2 }

    public enum PpActionType
    {
        ppActionMixed = -2, ppActionNone = 0, ppActionNextSlide = 1, ppActionPreviousSlide = 2, ppActionFirstSlide = 3,
        ppActionLastSlide = 4, ppActionLastSlideViewed = 5, ppActionEndShow = 6, ppActionHyperlink = 7, ppActionRunMacro = 8,
        ppActionRunProgram = 9, ppActionNamedSlideShow = 10, ppActionOLEVerb = 11, ppActionPlay = 12
    }

    public enum PpPlaceholderType
    {
        ppPlaceholderMixed = -2, ppPlaceholderTitle = 1, ppPlaceholderBody = 2, ppPlaceholderCenterTitle = 3,
        ppPlaceholderSubtitle = 4, ppPlaceholderVerticalTitle = 5, ppPlaceholderVerticalBody = 6, ppPlaceholderObject = 7,
        ppPlaceholderChart = 8, ppPlaceholderBitmap = 9, ppPlaceholderMediaClip = 10, ppPlaceholderOrgChart = 11,
        ppPlaceholderTable = 12, ppPlaceholderSlideNumber = 13, ppPlaceholderHeader = 14, ppPlaceholderFooter = 15,
        ppPlaceholderDate = 16, ppPlaceholderVerticalObject = 17, ppPlaceholderPicture = 18
    }

    public enum PpPublishSourceType { ppPublishAll = 1, ppPublishSlideRange = 2, ppPublishNamedSlideShow = 3 }

    /// <summary>
    /// Only some save formats are listed, so a real format value with no member here prints as its
    /// number.
    /// </summary>
    public enum PpSaveAsFileType
    {
        ppSaveAsPresentation = 1, ppSaveAsShow = 7, ppSaveAsHTML = 12, ppSaveAsJPG = 17, ppSaveAsPNG = 18,
        ppSaveAsOpenXMLPresentation = 24, ppSaveAsOpenXMLShow = 28, ppSaveAsDefault = 11
    }

    /// <summary>
    /// Only some layouts are listed; PowerPoint defines more layouts between and beyond these
    /// values.
    /// </summary>
    public enum PpSlideLayout
    {
        ppLayoutMixed = -2, ppLayoutTitle = 1, ppLayoutText = 2, ppLayoutTwoColumnText = 3, ppLayoutTable = 4,
        ppLayoutTextAndChart = 5, ppLayoutChartAndText = 6, ppLayoutOrgchart = 7, ppLayoutChart = 8,
        ppLayoutTextAndClipart = 9, ppLayoutClipartAndText = 10, ppLayoutTitleOnly = 11, ppLayoutBlank = 12,
        ppLayoutObject = 16, ppLayoutCustom = 32
    }

    public enum PpSoundFormatType { ppSoundFormatMixed = -2, ppSoundFormatNone = 0, ppSoundFormatWAV = 1, ppSoundFormatMIDI = 2, ppSoundFormatCDAudio = 3 }

    public enum PpSoundEffectType { ppSoundEffectsMixed = -2, ppSoundNone = 0, ppSoundStopPrevious = 1, ppSoundFile = 2 }

    public enum PpTransitionSpeed { ppTransitionSpeedMixed = -2, ppTransitionSpeedSlow = 1, ppTransitionSpeedMedium = 2, ppTransitionSpeedFast = 3 }

    public enum PpParagraphAlignment
    {
        ppAlignmentMixed = -2, ppAlignLeft = 1, ppAlignCenter = 2, ppAlignRight = 3, ppAlignJustify = 4,
        ppAlignDistribute = 5, ppAlignThaiDistribute = 6, ppAlignJustifyLow = 7
    }

    public enum PpBaselineAlignment { ppBaselineAlignMixed = -2, ppBaselineAlignBaseline = 1, ppBaselineAlignTop = 2, ppBaselineAlignCenter = 3, ppBaselineAlignFarEast50 = 4, ppBaselineAlignAuto = 5 }

    public enum PpDirection { ppDirectionMixed = -2, ppDirectionLeftToRight = 1, ppDirectionRightToLeft = 2 }

    public enum PpSlideShowRangeType { ppShowAll = 1, ppShowSlideRange = 2, ppShowNamedSlideShow = 3 }

    /// <summary>
    /// Only some transition effects are listed; PowerPoint defines many more.
    /// </summary>
    public enum PpEntryEffect
    {
        ppEffectMixed = -2, ppEffectNone = 0, ppEffectCut = 257, ppEffectCutThroughBlack = 258, ppEffectRandom = 513,
        ppEffectBlindsHorizontal = 769, ppEffectBlindsVertical = 770, ppEffectCheckerboardAcross = 1025,
        ppEffectCheckerboardDown = 1026, ppEffectCoverLeft = 1281, ppEffectCoverUp = 1282, ppEffectCoverRight = 1283,
        ppEffectCoverDown = 1284, ppEffectDissolve = 1537, ppEffectFade = 1793, ppEffectUncoverLeft = 2049,
        ppEffectUncoverUp = 2050, ppEffectUncoverRight = 2051, ppEffectUncoverDown = 2052,
        ppEffectRandomBarsHorizontal = 2305, ppEffectRandomBarsVertical = 2306, ppEffectWipeLeft = 2817,
        ppEffectWipeUp = 2818, ppEffectWipeRight = 2819, ppEffectWipeDown = 2820, ppEffectBoxOut = 3073, ppEffectBoxIn = 3074,
        ppEffectSplitHorizontalOut = 3585, ppEffectSplitHorizontalIn = 3586, ppEffectSplitVerticalOut = 3587,
        ppEffectSplitVerticalIn = 3588, ppEffectCircleOut = 3845, ppEffectDiamondOut = 3846, ppEffectCombHorizontal = 3847,
        ppEffectCombVertical = 3848, ppEffectFadeSmoothly = 3849, ppEffectNewsflash = 3850, ppEffectPlusOut = 3851,
        ppEffectPushDown = 3852, ppEffectPushLeft = 3853, ppEffectPushRight = 3854, ppEffectPushUp = 3855,
        ppEffectWedge = 3856, ppEffectWheel1Spoke = 3857, ppEffectWheel2Spokes = 3858, ppEffectWheel3Spokes = 3859,
        ppEffectWheel4Spokes = 3860, ppEffectWheel8Spokes = 3861
    }

    public enum MsoAnimTriggerType
    {
        msoAnimTriggerMixed = -1, msoAnimTriggerNone = 0, msoAnimTriggerOnPageClick = 1, msoAnimTriggerWithPrevious = 2,
        msoAnimTriggerAfterPrevious = 3, msoAnimTriggerOnShapeClick = 4
    }

    public enum MsoAnimType
    {
        msoAnimTypeMixed = -2, msoAnimTypeNone = 0, msoAnimTypeMotion = 1, msoAnimTypeColor = 2, msoAnimTypeScale = 3,
        msoAnimTypeRotation = 4, msoAnimTypeProperty = 5, msoAnimTypeCommand = 6, msoAnimTypeFilter = 7, msoAnimTypeSet = 8
    }

    public enum MsoAnimProperty
    {
        msoAnimNone = 0, msoAnimX = 1, msoAnimY = 2, msoAnimWidth = 3, msoAnimHeight = 4, msoAnimOpacity = 5,
        msoAnimRotation = 6, msoAnimColor = 7, msoAnimVisibility = 8, msoAnimTextFontBold = 100, msoAnimTextFontColor = 101,
        msoAnimTextFontEmboss = 102, msoAnimTextFontItalic = 103, msoAnimTextFontName = 104, msoAnimTextFontShadow = 105,
        msoAnimTextFontSize = 106, msoAnimTextFontSubscript = 107, msoAnimTextFontSuperscript = 108,
        msoAnimTextFontUnderline = 109, msoAnimTextFontStrikeThrough = 110, msoAnimTextBulletCharacter = 111,
        msoAnimTextBulletFontName = 112, msoAnimTextBulletNumber = 113, msoAnimTextBulletColor = 114,
        msoAnimTextBulletRelativeSize = 115, msoAnimTextBulletStyle = 116, msoAnimTextBulletType = 117,
        msoAnimShapePictureContrast = 1000, msoAnimShapePictureBrightness = 1001, msoAnimShapePictureGamma = 1002,
        msoAnimShapePictureGrayscale = 1003, msoAnimShapeFillOn = 1004, msoAnimShapeFillColor = 1005,
        msoAnimShapeFillOpacity = 1006, msoAnimShapeFillBackColor = 1007, msoAnimShapeLineOn = 1008,
        msoAnimShapeLineColor = 1009, msoAnimShapeShadowOn = 1010, msoAnimShapeShadowType = 1011,
        msoAnimShapeShadowColor = 1012, msoAnimShapeShadowOpacity = 1013, msoAnimShapeShadowOffsetX = 1014,
        msoAnimShapeShadowOffsetY = 1015
    }

    public enum MsoAnimAfterEffect
    {
        msoAnimAfterEffectMixed = -1, msoAnimAfterEffectNone = 0, msoAnimAfterEffectDim = 1, msoAnimAfterEffectHide = 2,
        msoAnimAfterEffectHideOnNextClick = 3
    }

    public enum MsoAnimTextUnitEffect { msoAnimTextUnitEffectMixed = -1, msoAnimTextUnitEffectByParagraph = 0, msoAnimTextUnitEffectByCharacter = 1, msoAnimTextUnitEffectByWord = 2 }

    public enum MsoAnimateByLevel
    {
        msoAnimateLevelMixed = -1, msoAnimateLevelNone = 0, msoAnimateTextByAllLevels = 1, msoAnimateTextByFirstLevel = 2,
        msoAnimateTextBySecondLevel = 3, msoAnimateTextByThirdLevel = 4, msoAnimateTextByFourthLevel = 5,
        msoAnimateTextByFifthLevel = 6, msoAnimateChartAllAtOnce = 7, msoAnimateChartByCategory = 8,
        msoAnimateChartByCategoryElements = 9, msoAnimateChartBySeries = 10, msoAnimateChartBySeriesElements = 11,
        msoAnimateDiagramAllAtOnce = 12
    }

    public enum MsoAnimDirection
    {
        msoAnimDirectionNone = 0, msoAnimDirectionUp = 1, msoAnimDirectionRight = 2, msoAnimDirectionDown = 3,
        msoAnimDirectionLeft = 4, msoAnimDirectionOrdinalMask = 5, msoAnimDirectionUpLeft = 6, msoAnimDirectionUpRight = 7,
        msoAnimDirectionDownRight = 8, msoAnimDirectionDownLeft = 9, msoAnimDirectionTop = 10, msoAnimDirectionBottom = 11,
        msoAnimDirectionTopLeft = 12, msoAnimDirectionTopRight = 13, msoAnimDirectionBottomRight = 14,
        msoAnimDirectionBottomLeft = 15, msoAnimDirectionHorizontal = 16, msoAnimDirectionVertical = 17,
        msoAnimDirectionAcross = 18, msoAnimDirectionIn = 19, msoAnimDirectionOut = 20, msoAnimDirectionClockwise = 21,
        msoAnimDirectionCounterclockwise = 22, msoAnimDirectionHorizontalIn = 23, msoAnimDirectionHorizontalOut = 24,
        msoAnimDirectionVerticalIn = 25, msoAnimDirectionVerticalOut = 26
    }

    public enum MsoAnimEffectRestart { msoAnimEffectRestartAlways = 1, msoAnimEffectRestartWhenOff = 2, msoAnimEffectRestartNever = 3 }

    public enum MsoAnimEffect
    {
        msoAnimEffectCustom = 0, msoAnimEffectAppear = 1, msoAnimEffectFly = 2, msoAnimEffectBlinds = 3, msoAnimEffectBox = 4,
        msoAnimEffectCheckerboard = 5, msoAnimEffectCircle = 6, msoAnimEffectCrawl = 7, msoAnimEffectDiamond = 8,
        msoAnimEffectDissolve = 9, msoAnimEffectFade = 10, msoAnimEffectFlashOnce = 11, msoAnimEffectPeek = 12,
        msoAnimEffectPlus = 13, msoAnimEffectRandomBars = 14, msoAnimEffectSpiral = 15, msoAnimEffectSplit = 16,
        msoAnimEffectStretch = 17, msoAnimEffectStrips = 18, msoAnimEffectSwivel = 19, msoAnimEffectWedge = 20,
        msoAnimEffectWheel = 21, msoAnimEffectWipe = 22, msoAnimEffectZoom = 23, msoAnimEffectRandomEffects = 24,
        msoAnimEffectBoomerang = 25, msoAnimEffectBounce = 26, msoAnimEffectColorReveal = 27, msoAnimEffectCredits = 28,
        msoAnimEffectEaseIn = 29, msoAnimEffectFloat = 30, msoAnimEffectGrowAndTurn = 31, msoAnimEffectLightSpeed = 32,
        msoAnimEffectPinwheel = 33, msoAnimEffectRiseUp = 34, msoAnimEffectSwish = 35, msoAnimEffectThinLine = 36,
        msoAnimEffectUnfold = 37, msoAnimEffectWhip = 38, msoAnimEffectAscend = 39, msoAnimEffectCenterRevolve = 40,
        msoAnimEffectFadedSwivel = 41, msoAnimEffectDescend = 42, msoAnimEffectSling = 43, msoAnimEffectSpinner = 44,
        msoAnimEffectStretchy = 45, msoAnimEffectZip = 46, msoAnimEffectArcUp = 47, msoAnimEffectFadedZoom = 48,
        msoAnimEffectGlide = 49, msoAnimEffectExpand = 50, msoAnimEffectFlip = 51, msoAnimEffectShimmer = 52,
        msoAnimEffectFold = 53, msoAnimEffectChangeFillColor = 54, msoAnimEffectChangeFont = 55,
        msoAnimEffectChangeFontColor = 56, msoAnimEffectChangeFontSize = 57, msoAnimEffectChangeFontStyle = 58,
        msoAnimEffectGrowShrink = 59, msoAnimEffectChangeLineColor = 60, msoAnimEffectSpin = 61,
        msoAnimEffectTransparency = 62, msoAnimEffectBoldFlash = 63, msoAnimEffectBlast = 64, msoAnimEffectBoldReveal = 65,
        msoAnimEffectBrushOnColor = 66, msoAnimEffectBrushOnUnderline = 67, msoAnimEffectColorBlend = 68,
        msoAnimEffectColorWave = 69, msoAnimEffectComplementaryColor = 70, msoAnimEffectComplementaryColor2 = 71,
        msoAnimEffectContrastingColor = 72, msoAnimEffectDarken = 73, msoAnimEffectDesaturate = 74,
        msoAnimEffectFlashBulb = 75, msoAnimEffectFlicker = 76, msoAnimEffectGrowWithColor = 77, msoAnimEffectLighten = 78,
        msoAnimEffectStyleEmphasis = 79, msoAnimEffectTeeter = 80, msoAnimEffectVerticalGrow = 81, msoAnimEffectWave = 82,
        msoAnimEffectMediaPlay = 83, msoAnimEffectMediaPause = 84, msoAnimEffectMediaStop = 85
    }
}
