/*
 * Turns one animation's effect-type string into a call to the matching effect-specific
 * CreateMMLFor... method of this partial class. The layer, frame range, shared frame table and
 * extra tags are passed to that method unchanged. The switch compares EffectType by exact,
 * case-sensitive string equality. Many names therefore share one handler, and any value that
 * matches no label, including null, falls back to the appear handler. Handlers with a variant
 * parameter get string.Empty for the generic mso-prefixed names and the pp-prefixed name itself
 * for the specific ones, and the color, font and style handlers also get clipInfo. Exceptions
 * raised during dispatch or inside a handler are logged through cmExcep and not rethrown.
 */
using System;
using System.Collections;
using System.Xml;

namespace WelteVan.CM.Rebuild.Flash
{
    internal partial class animationsMML
    {
        /// <summary>
        /// Static entry point with no return value, so its work shows only through what the chosen
        /// handler does to annimatedFrames and with extraTags. annimatedFrames is taken by ref and
        /// forwarded by ref, so if a handler assigns a new Hashtable to it, the caller's variable
        /// points at that new table afterwards. layer, startFrame and endFrame are not checked
        /// here; for example, startFrame 40 with endFrame 10 reaches the handler exactly as given.
        /// clipInfo is forwarded only from the color, font and style cases and is ignored for every
        /// other effect type.
        /// </summary>
        internal static void InsertObjectMMLs(AnimationProperties animationInfo, int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames, Hashtable clipInfo, ExtraTags extraTags)
        {
            // The try covers the whole dispatch, so a failure in any handler ends this call after
            // logging. Changes a handler made to the shared frame table before it threw are kept,
            // because nothing in this method restores them.
            try
            {
                // If animationInfo itself is null, reading EffectType throws a
                // NullReferenceException, which the general catch below logs. A null EffectType on
                // a non-null animationInfo matches no label and goes to default. Matching is
                // ordinal and case-sensitive, so "CUSTOM", "Custom" and "msoAnimEffectCustom" are
                // three separate labels that reach three different handlers.
                switch (animationInfo.EffectType)
                {
                    // The all-caps "CUSTOM" label is the only route to the shimmer handler. It is
                    // distinct from the "Custom" label further down, which goes to the diamond
                    // handler.
                    case "CUSTOM":
                        CreateMMLForShimmerEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    // "noAnimEffect" goes to the ascend handler, as do the ascend, unfold,
                    // boomerang, flip, float, sling, swish and ppEffectRandom labels. All of them
                    // pass the same arguments, so any difference in output between them can come
                    // only from what the handler reads out of animationInfo.
                    case "noAnimEffect":
                        CreateMMLForAscendEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    // The appear handler is shared by this label, msoAnimEffectCustom, ppEffectCut
                    // and the default branch, which makes it the fallback for every unrecognised
                    // effect name.
                    case "msoAnimEffectAppear":
                        CreateMMLForAppearEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    // The generic mso-prefixed blinds label passes string.Empty as the variant
                    // argument. The horizontal and vertical pp-prefixed blinds labels below call
                    // the same handler with their own names, so the handler receives either an
                    // empty string or a specific variant name.
                    case "msoAnimEffectBlinds":
                        CreateMMLForBlindEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, string.Empty, extraTags);
                        break;
                    // Box follows the same pattern: string.Empty here, and "ppEffectBoxIn" or
                    // "ppEffectBoxOut" from the pp-prefixed labels.
                    case "msoAnimEffectBox":
                        CreateMMLForBoxEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, string.Empty, extraTags);
                        break;
                    // Checkerboard gets string.Empty here, and "ppEffectCheckerboardAcross" or
                    // "ppEffectCheckerboardDown" from the pp-prefixed labels.
                    case "msoAnimEffectCheckerboard":
                        CreateMMLForCheckerBoard(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, string.Empty, extraTags);
                        break;
                    // The circle handler has no variant parameter, so every circle animation
                    // reaches it with the same argument shape.
                    case "msoAnimEffectCircle":
                        CreateMMLForCircleEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    // Diamond gets string.Empty here. The only other call to it in this method is
                    // from the "Custom" label, which passes "Custom" as the variant.
                    case "msoAnimEffectDiamond":
                        CreateMMLForDiamondEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, string.Empty, extraTags);
                        break;
                    // The generic fly label passes string.Empty. msoAnimEffectLightSpeed and the
                    // eight ppEffectFlyFrom... labels reach the same handler with a direction name
                    // instead.
                    case "msoAnimEffectFly":
                        CreateMMLForFlyEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, string.Empty, extraTags);
                        break;
                    // FlashOnce takes no variant string, and the fast, medium and slow pp-prefixed
                    // labels below make this same call. The handler therefore cannot tell these
                    // four names apart except through animationInfo.
                    case "msoAnimEffectFlashOnce":
                        CreateMMLForFlashOnceEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    // Peek gets string.Empty here, and each of the four ppEffectPeekFrom... labels
                    // passes its own name.
                    case "msoAnimEffectPeek":
                        CreateMMLForPeekInEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, string.Empty, extraTags);
                        break;
                    // Random bars gets string.Empty here, and the horizontal and vertical
                    // pp-prefixed labels below pass their names.
                    case "msoAnimEffectRandomBars":
                        CreateMMLForRandomBar(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, string.Empty, extraTags);
                        break;
                    // Split gets string.Empty here. The four pp-prefixed split labels below
                    // (horizontal and vertical, each in and out) pass their own names.
                    case "msoAnimEffectSplit":
                        CreateMMLForSplitEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, string.Empty, extraTags);
                        break;
                    // Wedge has no variant argument; the plus, wheel, expand and faded swivel
                    // handlers that follow have none either.
                    case "msoAnimEffectWedge":
                        CreateMMLForWedgeEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    // Wipe gets string.Empty here, while ppEffectWipeDown, ppEffectWipeUp,
                    // ppEffectWipeLeft and ppEffectWipeRight pass their names.
                    case "msoAnimEffectWipe":
                        CreateMMLForWipeEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, string.Empty, extraTags);
                        break;
                    // Crawl gets string.Empty here, and the four ppEffectCrawlFrom... labels pass
                    // their names.
                    case "msoAnimEffectCrawl":
                        CreateMMLForCrawlEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, string.Empty, extraTags);
                        break;
                    // Dissolve gets string.Empty here and "ppEffectDissolve" from the pp-prefixed
                    // label.
                    case "msoAnimEffectDissolve":
                        CreateMMLForDissolve(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, string.Empty, extraTags);
                        break;
                    case "msoAnimEffectPlus":
                        CreateMMLForPlusEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    // Strips gets string.Empty here, and the four ppEffectStrips... labels below
                    // pass their names.
                    case "msoAnimEffectStrips":
                        CreateMMLForStrips(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, string.Empty, extraTags);
                        break;
                    case "msoAnimEffectWheel":
                        CreateMMLForWheelEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectExpand":
                        CreateMMLForExpandEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectFadedSwivel":
                        CreateMMLForFadedSwivelEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    // The fade handler is shared by the fade, color reveal, grow-and-turn, fold,
                    // whip and bounce labels, and all of them make this same call.
                    case "msoAnimEffectFade":
                        CreateMMLForFadeEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    // This is the only call to the faded zoom handler in the switch, so it always
                    // receives string.Empty as its variant.
                    case "msoAnimEffectFadedZoom":
                        CreateMMLForFadedZoomEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, string.Empty, extraTags);
                        break;
                    // The ascend label is one of several that share the ascend handler; see the
                    // noAnimEffect label above.
                    case "msoAnimEffectAscend":
                        CreateMMLForAscendEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectColorReveal":
                        CreateMMLForFadeEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    // Descend has its own handler and is not grouped with ascend.
                    case "msoAnimEffectDescend":
                        CreateMMLForDescendEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectGrowAndTurn":
                        CreateMMLForFadeEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    // Here the label and the handler differ: zip is sent to the magnify handler.
                    case "msoAnimEffectZip":
                        CreateMMLForMagnifyEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    // Center revolve is also the target of msoAnimEffectArcUp below, with
                    // identical arguments.
                    case "msoAnimEffectCenterRevolve":
                        CreateMMLForCenterRevolveEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    // Stretchy goes to the compress handler, while msoAnimEffectStretch below goes
                    // to the stretch handler. The two labels differ only by the trailing "y", so a
                    // typo in an effect name would select a different handler.
                    case "msoAnimEffectStretchy":
                        CreateMMLForCompressEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectEaseIn":
                        CreateMMLForEaseInEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectRiseUp":
                        CreateMMLForRiseUpEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectSpinner":
                        CreateMMLForSpinnerEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectUnfold":
                        CreateMMLForAscendEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    // Stretch gets string.Empty here, and the five ppEffectStretch... labels below
                    // pass their names.
                    case "msoAnimEffectStretch":
                        CreateMMLForStretchEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, string.Empty, extraTags);
                        break;
                    // Zoom gets string.Empty here, and the six ppEffectZoom... labels below pass
                    // their names.
                    case "msoAnimEffectZoom":
                        CreateMMLForZoomEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, string.Empty, extraTags);
                        break;
                    case "msoAnimEffectBoomerang":
                        CreateMMLForAscendEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectCredits":
                        CreateMMLForCreditsEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectFlip":
                        CreateMMLForAscendEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectFold":
                        CreateMMLForFadeEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    // Light speed is mapped to fly with the left-direction name. An animation
                    // labelled msoAnimEffectLightSpeed therefore produces exactly the same call as
                    // one labelled ppEffectFlyFromLeft.
                    case "msoAnimEffectLightSpeed":
                        CreateMMLForFlyEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectFlyFromLeft", extraTags);
                        break;
                    case "msoAnimEffectPinwheel":
                        CreateMMLForPinWheelEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    // Spiral takes no variant argument, and ppEffectSpiral below makes this
                    // identical call.
                    case "msoAnimEffectSpiral":
                        CreateMMLForSpiralEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    // Swivel gets string.Empty here and "ppEffectSwivel" from the pp-prefixed
                    // label. Faded swivel uses a separate handler.
                    case "msoAnimEffectSwivel":
                        CreateMMLForSwivelEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, string.Empty, extraTags);
                        break;
                    case "msoAnimEffectWhip":
                        CreateMMLForFadeEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectBounce":
                        CreateMMLForFadeEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectArcUp":
                        CreateMMLForCenterRevolveEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectFloat":
                        CreateMMLForAscendEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectGlide":
                        CreateMMLForGlideEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectSling":
                        CreateMMLForAscendEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectSwish":
                        CreateMMLForAscendEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    // Thin line is sent to the thread handler.
                    case "msoAnimEffectThinLine":
                        CreateMMLForThreadEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    // From here to the style-emphasis label, the color, font, style, transparency,
                    // flicker, teeter, bold flash and blend handlers also receive clipInfo. The
                    // emphasis, spin, lighten, darken, flash bulb and brush-on handlers in this
                    // range do not.
                    case "msoAnimEffectChangeFillColor":
                        CreateMMLForChangeFillColorEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, clipInfo, extraTags);
                        break;
                    // This handler is also called from msoAnimEffectColorWave below, so both
                    // labels reach it with the same arguments, clipInfo included.
                    case "msoAnimEffectChangeFontColor":
                        CreateMMLForCahngeFontColorEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, clipInfo, extraTags);
                        break;
                    // Change style is also the target of msoAnimEffectBoldReveal below.
                    case "msoAnimEffectChangeFontStyle":
                        CreateMMLForChangeStyleEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, clipInfo, extraTags);
                        break;
                    // The emphasis handler is shared by grow/shrink, vertical grow, brush-on
                    // color, desaturate, grow with color, blast and wave. It never receives
                    // clipInfo, even from labels whose names mention color.
                    case "msoAnimEffectGrowShrink":
                        CreateMMLForEmphasisEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    // Transparency is one of the handlers that gets clipInfo alongside the frame
                    // table.
                    case "msoAnimEffectTransparency":
                        CreateMMLForTransparencyEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, clipInfo, extraTags);
                        break;
                    case "msoAnimEffectChangeFont":
                        CreateMMLForCahngeFontEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, clipInfo, extraTags);
                        break;
                    case "msoAnimEffectChangeFontSize":
                        CreateMMLForCahngeFontSizeEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, clipInfo, extraTags);
                        break;
                    case "msoAnimEffectChangeLineColor":
                        CreateMMLForChangeLineColorEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, clipInfo, extraTags);
                        break;
                    // Spin does not get clipInfo, unlike the color and font handlers around it.
                    case "msoAnimEffectSpin":
                        CreateMMLForSpinEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectBoldFlash":
                        CreateMMLForBoldFlashEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, clipInfo, extraTags);
                        break;
                    case "msoAnimEffectBrushOnUnderline":
                        CreateMMLForBrushOnLineEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectLighten":
                        CreateMMLForLightenEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    // Color wave reuses the font-color handler, so its output follows whatever
                    // that handler does for msoAnimEffectChangeFontColor.
                    case "msoAnimEffectColorWave":
                        CreateMMLForCahngeFontColorEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, clipInfo, extraTags);
                        break;
                    // The complementary handler is reached from ComplementaryColor2,
                    // ComplementaryColor and ContrastingColor with identical arguments.
                    case "msoAnimEffectComplementaryColor2":
                        CreateMMLForComplementaryEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, clipInfo, extraTags);
                        break;
                    case "msoAnimEffectDarken":
                        CreateMMLForDarkenEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectFlashBulb":
                        CreateMMLForFlashBulbEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectVerticalGrow":
                        CreateMMLForEmphasisEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectBrushOnColor":
                        CreateMMLForEmphasisEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    // Color blend has its own handler and receives clipInfo.
                    case "msoAnimEffectColorBlend":
                        CreateMMLForColorBlendEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, clipInfo, extraTags);
                        break;
                    case "msoAnimEffectComplementaryColor":
                        CreateMMLForComplementaryEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, clipInfo, extraTags);
                        break;
                    case "msoAnimEffectContrastingColor":
                        CreateMMLForComplementaryEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, clipInfo, extraTags);
                        break;
                    case "msoAnimEffectDesaturate":
                        CreateMMLForEmphasisEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    // Flicker receives clipInfo, unlike the flash-once and flash-bulb handlers.
                    case "msoAnimEffectFlicker":
                        CreateMMLForFlickerEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, clipInfo, extraTags);
                        break;
                    case "msoAnimEffectGrowWithColor":
                        CreateMMLForEmphasisEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    // Teeter is also given clipInfo, although it is not a color or font change.
                    case "msoAnimEffectTeeter":
                        CreateMMLForTeeterEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, clipInfo, extraTags);
                        break;
                    case "msoAnimEffectBlast":
                        CreateMMLForEmphasisEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    // Bold reveal shares the change-style handler with
                    // msoAnimEffectChangeFontStyle.
                    case "msoAnimEffectBoldReveal":
                        CreateMMLForChangeStyleEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, clipInfo, extraTags);
                        break;
                    case "msoAnimEffectWave":
                        CreateMMLForEmphasisEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    // Style emphasis is the last label in the switch that forwards clipInfo.
                    case "msoAnimEffectStyleEmphasis":
                        CreateMMLForStyleEmphasisEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, clipInfo, extraTags);
                        break;
                    // msoAnimEffectCustom goes to the appear handler. It does not share a handler
                    // with "CUSTOM" above or "Custom" below.
                    case "msoAnimEffectCustom":
                        CreateMMLForAppearEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    // The six straight motion-path labels (diagonal down-right, diagonal up-right,
                    // down, left, right, up) all call the diagonal down-right handler with the
                    // same arguments. No direction string is passed, so the handler can tell them
                    // apart only through animationInfo.
                    case "msoAnimEffectPathDiagonalDownRight":
                        CreateMMLForDiagonalDownRightEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectPathDiagonalUpRight":
                        CreateMMLForDiagonalDownRightEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectPathDown":
                        CreateMMLForDiagonalDownRightEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectPathLeft":
                        CreateMMLForDiagonalDownRightEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectPathRight":
                        CreateMMLForDiagonalDownRightEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectPathUp":
                        CreateMMLForDiagonalDownRightEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    // The shape motion-path labels, from 4-point star through stairs down, all
                    // share the point-star handler and likewise pass no shape name as an argument.
                    case "msoAnimEffectPath4PointStar":
                        CreateMMLForPathPointStarEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectPath5PointStar":
                        CreateMMLForPathPointStarEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectPath6PointStar":
                        CreateMMLForPathPointStarEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectPath8PointStar":
                        CreateMMLForPathPointStarEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectPathDiamond":
                        CreateMMLForPathPointStarEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectPathHexagon":
                        CreateMMLForPathPointStarEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectPathEqualTriangle":
                        CreateMMLForPathPointStarEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectPathOctagon":
                        CreateMMLForPathPointStarEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectPathParallelogram":
                        CreateMMLForPathPointStarEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectPathPentagon":
                        CreateMMLForPathPointStarEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectPathRightTriangle":
                        CreateMMLForPathPointStarEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectPathTrapezoid":
                        CreateMMLForPathPointStarEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectPathSquare":
                        CreateMMLForPathPointStarEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectPathTurnUp":
                        CreateMMLForPathPointStarEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectPathZigzag":
                        CreateMMLForPathPointStarEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "msoAnimEffectPathStairsDown":
                        CreateMMLForPathPointStarEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    // Each pp-prefixed fly label passes its own name as the direction string, for
                    // example "ppEffectFlyFromBottom" here. The handler gets string.Empty only
                    // from msoAnimEffectFly.
                    case "ppEffectFlyFromBottom":
                        CreateMMLForFlyEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectFlyFromBottom", extraTags);
                        break;
                    case "ppEffectFlyFromRight":
                        CreateMMLForFlyEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectFlyFromRight", extraTags);
                        break;
                    case "ppEffectFlyFromLeft":
                        CreateMMLForFlyEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectFlyFromLeft", extraTags);
                        break;
                    case "ppEffectFlyFromTop":
                        CreateMMLForFlyEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectFlyFromTop", extraTags);
                        break;
                    // Diagonal fly directions follow the same pattern, passing names such as
                    // "ppEffectFlyFromBottomLeft" unchanged.
                    case "ppEffectFlyFromBottomLeft":
                        CreateMMLForFlyEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectFlyFromBottomLeft", extraTags);
                        break;
                    case "ppEffectFlyFromBottomRight":
                        CreateMMLForFlyEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectFlyFromBottomRight", extraTags);
                        break;
                    case "ppEffectFlyFromTopLeft":
                        CreateMMLForFlyEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectFlyFromTopLeft", extraTags);
                        break;
                    case "ppEffectFlyFromTopRight":
                        CreateMMLForFlyEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectFlyFromTopRight", extraTags);
                        break;
                    // The pp-prefixed swivel is the only call that passes a non-empty variant to
                    // the swivel handler.
                    case "ppEffectSwivel":
                        CreateMMLForSwivelEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectSwivel", extraTags);
                        break;
                    // Cut produces the same call as appear.
                    case "ppEffectCut":
                        CreateMMLForAppearEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    // Horizontal and vertical blinds share the blinds handler and differ only in
                    // the variant string.
                    case "ppEffectBlindsHorizontal":
                        CreateMMLForBlindEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectBlindsHorizontal", extraTags);
                        break;
                    case "ppEffectBlindsVertical":
                        CreateMMLForBlindEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectBlindsVertical", extraTags);
                        break;
                    case "ppEffectBoxIn":
                        CreateMMLForBoxEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectBoxIn", extraTags);
                        break;
                    case "ppEffectBoxOut":
                        CreateMMLForBoxEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectBoxOut", extraTags);
                        break;
                    case "ppEffectCheckerboardAcross":
                        CreateMMLForCheckerBoard(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectCheckerboardAcross", extraTags);
                        break;
                    case "ppEffectCheckerboardDown":
                        CreateMMLForCheckerBoard(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectCheckerboardDown", extraTags);
                        break;
                    // "Custom" (capital C only) is the only label that passes a non-empty variant
                    // to the diamond handler, and the string it passes is "Custom".
                    case "Custom":
                        CreateMMLForDiamondEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "Custom", extraTags);
                        break;
                    case "ppEffectCrawlFromDown":
                        CreateMMLForCrawlEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectCrawlFromDown", extraTags);
                        break;
                    case "ppEffectCrawlFromUp":
                        CreateMMLForCrawlEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectCrawlFromUp", extraTags);
                        break;
                    case "ppEffectCrawlFromLeft":
                        CreateMMLForCrawlEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectCrawlFromLeft", extraTags);
                        break;
                    case "ppEffectCrawlFromRight":
                        CreateMMLForCrawlEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectCrawlFromRight", extraTags);
                        break;
                    case "ppEffectDissolve":
                        CreateMMLForDissolve(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectDissolve", extraTags);
                        break;
                    // The three flash-once speeds pass no speed value, so each reaches the handler
                    // exactly like msoAnimEffectFlashOnce.
                    case "ppEffectFlashOnceFast":
                        CreateMMLForFlashOnceEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "ppEffectFlashOnceMedium":
                        CreateMMLForFlashOnceEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    case "ppEffectFlashOnceSlow":
                        CreateMMLForFlashOnceEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    // Each peek direction passes its own label text as the variant.
                    case "ppEffectPeekFromDown":
                        CreateMMLForPeekInEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectPeekFromDown", extraTags);
                        break;
                    case "ppEffectPeekFromUp":
                        CreateMMLForPeekInEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectPeekFromUp", extraTags);
                        break;
                    case "ppEffectPeekFromLeft":
                        CreateMMLForPeekInEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectPeekFromLeft", extraTags);
                        break;
                    case "ppEffectPeekFromRight":
                        CreateMMLForPeekInEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectPeekFromRight", extraTags);
                        break;
                    case "ppEffectRandomBarsHorizontal":
                        CreateMMLForRandomBar(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectRandomBarsHorizontal", extraTags);
                        break;
                    case "ppEffectRandomBarsVertical":
                        CreateMMLForRandomBar(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectRandomBarsVertical", extraTags);
                        break;
                    // ppEffectSpiral drops its pp name because the spiral handler has no variant
                    // parameter.
                    case "ppEffectSpiral":
                        CreateMMLForSpiralEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    // Each of the four split variants passes its own name, so the handler receives
                    // one of four distinct strings or string.Empty.
                    case "ppEffectSplitHorizontalIn":
                        CreateMMLForSplitEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectSplitHorizontalIn", extraTags);
                        break;
                    case "ppEffectSplitHorizontalOut":
                        CreateMMLForSplitEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectSplitHorizontalOut", extraTags);
                        break;
                    case "ppEffectSplitVerticalIn":
                        CreateMMLForSplitEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectSplitVerticalIn", extraTags);
                        break;
                    case "ppEffectSplitVerticalOut":
                        CreateMMLForSplitEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectSplitVerticalOut", extraTags);
                        break;
                    case "ppEffectStretchAcross":
                        CreateMMLForStretchEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectStretchAcross", extraTags);
                        break;
                    case "ppEffectStretchDown":
                        CreateMMLForStretchEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectStretchDown", extraTags);
                        break;
                    case "ppEffectStretchUp":
                        CreateMMLForStretchEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectStretchUp", extraTags);
                        break;
                    case "ppEffectStretchLeft":
                        CreateMMLForStretchEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectStretchLeft", extraTags);
                        break;
                    case "ppEffectStretchRight":
                        CreateMMLForStretchEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectStretchRight", extraTags);
                        break;
                    // Each strips diagonal passes its own name to the strips handler.
                    case "ppEffectStripsLeftDown":
                        CreateMMLForStrips(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectStripsLeftDown", extraTags);
                        break;
                    case "ppEffectStripsLeftUp":
                        CreateMMLForStrips(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectStripsLeftUp", extraTags);
                        break;
                    case "ppEffectStripsRightDown":
                        CreateMMLForStrips(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectStripsRightDown", extraTags);
                        break;
                    case "ppEffectStripsRightUp":
                        CreateMMLForStrips(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectStripsRightUp", extraTags);
                        break;
                    case "ppEffectWipeDown":
                        CreateMMLForWipeEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectWipeDown", extraTags);
                        break;
                    case "ppEffectWipeUp":
                        CreateMMLForWipeEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectWipeUp", extraTags);
                        break;
                    case "ppEffectWipeLeft":
                        CreateMMLForWipeEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectWipeLeft", extraTags);
                        break;
                    case "ppEffectWipeRight":
                        CreateMMLForWipeEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectWipeRight", extraTags);
                        break;
                    // Each of the six zoom variants passes its own name, which separates them from
                    // the string.Empty sent by msoAnimEffectZoom.
                    case "ppEffectZoomIn":
                        CreateMMLForZoomEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectZoomIn", extraTags);
                        break;
                    case "ppEffectZoomCenter":
                        CreateMMLForZoomEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectZoomCenter", extraTags);
                        break;
                    case "ppEffectZoomInSlightly":
                        CreateMMLForZoomEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectZoomInSlightly", extraTags);
                        break;
                    case "ppEffectZoomOut":
                        CreateMMLForZoomEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectZoomOut", extraTags);
                        break;
                    case "ppEffectZoomBottom":
                        CreateMMLForZoomEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectZoomBottom", extraTags);
                        break;
                    case "ppEffectZoomOutSlightly":
                        CreateMMLForZoomEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, "ppEffectZoomOutSlightly", extraTags);
                        break;
                    // This method does not choose an effect at random for ppEffectRandom; the
                    // label is routed to the ascend handler like noAnimEffect.
                    case "ppEffectRandom":
                        CreateMMLForAscendEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                    // Any EffectType not matched above falls back to the appear handler, including
                    // null and differently cased spellings such as "msoanimeffectfade", so an
                    // unknown effect never raises an error here.
                    default:
                        CreateMMLForAppearEffect(animationInfo, layer, startFrame, endFrame, ref annimatedFrames, extraTags);
                        break;
                }
            }
            catch (XmlException e)
            {
                // XmlException is caught ahead of the general handler because it derives from
                // Exception, and C# rejects a more specific catch placed after a general one. Its
                // message becomes the short log text.
                cmExcep.CustomisedMessage = e.Message;
                // Description joins the exception's full ToString text, which includes the stack
                // trace, then a CRLF, then either the inner exception's text or the literal word
                // "null" when there is none.
                cmExcep.Description = e + "\r\n" + (e.InnerException != null ? e.InnerException.ToString() : "null");
                // Both catch paths record the GENERAL type, so only the tag passed to WriteLog
                // tells them apart.
                cmExcep.SetExceptionType = WelteVan.APException.RensaLioException.ExceptionType.GENERAL;
                // The tag "animationMML_684" marks this XmlException path. The exception is not
                // rethrown, so the caller continues as if the dispatch had succeeded. cmExcep is
                // used from a static method, so it is a static member shared by every call to this
                // method.
                cmExcep.WriteLog(cmExcep.SetLogFilePath, "animationMML_684");
            }
            catch (Exception ex)
            {
                // Any other exception takes this path, including a NullReferenceException from a
                // null animationInfo, and it is written with the same message and description
                // layout.
                cmExcep.CustomisedMessage = ex.Message;
                cmExcep.Description = ex + "\r\n" + (ex.InnerException != null ? ex.InnerException.ToString() : "null");
                cmExcep.SetExceptionType = WelteVan.APException.RensaLioException.ExceptionType.GENERAL;

                // The tag "animationMML_692" marks the general path. As with the XmlException
                // path, the error is logged and swallowed, and the method returns normally with
                // annimatedFrames in whatever state the handler left it.
                cmExcep.WriteLog(cmExcep.SetLogFilePath, "animationMML_692");
            }
        }
    }
}
