/*
 * Sends one animation request to the method that builds its markup, chosen only by the effect name
 * string. CreateAnimationMML forwards the frame range, depth, the caller's StringBuilder, both
 * Hashtables and the SortedList unchanged to exactly one handler per call. Every handler therefore
 * works on the caller's own object instances, and this method keeps no state of its own. Many
 * names share a handler. Some shared handlers also get animationType or a literal true/false, and
 * that is the only input that can differ between the names reaching them. Any name that matches no
 * case, including null or an empty string, goes to the fade handler.
 */
using System.Collections;
using System.Text;
using System.Collections.Generic;

namespace PRIRIRIO.Xml2Flash
{
    internal partial class AnimationMML
    {
        //This method is used to identify what type of animation is being added and to direct to the respective method accordingly
        internal void CreateAnimationMML(int startFrame, int endFrame, int depth, string animationType, StringBuilder clipMML, Hashtable aAttribute, Hashtable clipPos, SortedList objectMomentFrame, bool subAnimation, bool text, bool subAnimOnSmeObj)
        {
            // C# matches a string switch by exact, case-sensitive ordinal equality, so a name
            // differing only in letter case or with extra spaces falls to default. Every case ends
            // in break, so exactly one handler runs per call. The three bool inputs are passed on
            // selectively. Each case below decides whether a handler sees subAnimation, text or
            // subAnimOnSmeObj, and a flag a handler does not receive cannot affect its output.
            switch (animationType)
            {
                // The audio handler receives neither subAnimation nor text. For this name only the
                // frame range, depth and the shared collections reach it, so the caller's flags
                // make no difference.
                case "msoAnimEffectMediaPlay":
                    CreateMMLForAudioEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame);
                    break;

                // Appear is passed the same reduced argument set as the audio case, without
                // subAnimation or text.
                case "msoAnimEffectAppear":
                    CreateMMLForAppearEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame);
                    break;


                // Fly and Crawl make the identical call below, including the same constant
                // trailing string. The handler cannot tell them apart: "msoAnimEffectCrawl" gives
                // exactly what "msoAnimEffectFly" gives for the same inputs.
                case "msoAnimEffectFly":
                    // The trailing string argument is a fixed literal here rather than
                    // animationType, so it never varies with the incoming name.
                    CreateMMLForFlyEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text,"");
                    break;

                case "msoAnimEffectCrawl":
                    CreateMMLForFlyEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text,"");
                    break;

                // Ascend and Descend each have their own handler. Neither receives subAnimation or
                // text, so both flags are dropped for these two names.
                case "msoAnimEffectAscend":
                    CreateMMLForAscendEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame);
                    break;

                case "msoAnimEffectDescend":
                    CreateMMLForDescendEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame);
                    break;

                // Credits, like Fly, Crawl and LightSpeed, gets a literal trailing string instead
                // of the effect name.
                case "msoAnimEffectCredits":
                    CreateMMLForCreditsEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text,"");
                    break;

                // Spinner, Pinwheel and Spin each go to a separate handler. All three receive both
                // subAnimation and text.
                case "msoAnimEffectSpinner":
                    CreateMMLForSpinnerEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text);
                    break;

                case "msoAnimEffectPinwheel":
                    CreateMMLForPinwheelEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text);
                    break;

                case "msoAnimEffectSpin":
                    CreateMMLForSpinEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text);
                    break;

                // Swivel and FadedSwivel below make the same call with the same arguments. Given
                // identical inputs, both names produce identical output.
                case "msoAnimEffectSwivel":
                    CreateMMLForSwivelEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text);
                    break;

                case "msoAnimEffectFadedSwivel":
                    CreateMMLForSwivelEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text);
                    break;

                // Zoom and FadedZoom go to different handlers. The caller's text value is not
                // forwarded for either name. Zoom's call ends with a literal false and FadedZoom's
                // with a literal true, so changing text at the call site has no effect on these
                // two.
                case "msoAnimEffectZoom":
                    CreateMMLForZoomEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, false);
                    break;

                case "msoAnimEffectFadedZoom":
                    CreateMMLForFadedZoomEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, true);
                    break;

                // This is the same call the default branch makes. An explicit "msoAnimEffectFade"
                // and any unlisted name reach the same handler with the same arguments.
                case "msoAnimEffectFade":
                    CreateMMLForFadeEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation);
                    break;

                // Stretchy and Stretch, below, are the only names that forward subAnimOnSmeObj.
                // For every other name that parameter is read nowhere in this method. Stretchy
                // goes to CreateCompressEffect, not to the stretch handler.
                case "msoAnimEffectStretchy":
                    CreateCompressEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, subAnimOnSmeObj);
                    break;

                // ThinLine is served by CreateThreadMMLEffect. No other name reaches that handler
                // from here.
                case "msoAnimEffectThinLine":
                    CreateThreadMMLEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text);
                    break;

                // Expand gets both flags through its own handler.
                case "msoAnimEffectExpand":
                    CreateExpandEffectMML(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text);
                    break;

                // LightSpeed also gets a literal trailing string rather than the name, matching
                // the Fly, Crawl and Credits calls.
                case "msoAnimEffectLightSpeed":
                    CreateLightSpeedMML(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text,"");
                    break;

                // Stretch is the second of the two names that pass subAnimOnSmeObj, here to
                // CreateStretchEffect.
                case "msoAnimEffectStretch":
                    CreateStretchEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, subAnimOnSmeObj);
                    break;

                // Sling receives text. Glide, Float, Fold, Boomerang and CenterRevolve below do
                // not, so only subAnimation of the three flags reaches those five.
                case "msoAnimEffectSling":
                    CreateSlingEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text);
                    break;

                case "msoAnimEffectGlide":
                    CreateGlideEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation);
                    break;

                case "msoAnimEffectFloat":
                    CreateFloatEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation);
                    break;

                case "msoAnimEffectFold":
                    CreateFoldEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation);
                    break;

                case "msoAnimEffectBoomerang":
                    CreateBoomerangEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation);
                    break;

                case "msoAnimEffectCenterRevolve":
                    CreateCenterRevolveEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation);
                    break;

                // FlashOnce and RiseUp each have a dedicated handler that receives subAnimation
                // but not text.
                case "msoAnimEffectFlashOnce":
                    CreateMMLForFlashOnce(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation);
                    break;

                case "msoAnimEffectRiseUp":
                    CreateMMLForRiseUp(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation);
                    break;

                // The Zip name is served by CreateMMLForMagnifyEffect. This is the only case that
                // calls that method.
                case "msoAnimEffectZip":
                    CreateMMLForMagnifyEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text);
                    break;

                // EaseIn receives subAnimation only. Box, below, also receives text.
                case "msoAnimEffectEaseIn":
                    CreateMMLForEaseInEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation);
                    break;

                case "msoAnimEffectBox":
                    CreateMMLForBoxEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text);
                    break;

                // The lowercase literal "custom" is distinct from "msoAnimEffectCustom" further
                // down, because matching is exact. It goes to the shimmer handler with a trailing
                // false. Teeter reaches the same handler with true, and that literal is the only
                // argument that differs between the two.
                case "custom":
                    CreateMMLForShimmerEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text,false);
                    break;

                // Circle, Checkerboard, Peek, Split, Spiral, Diamond and Plus each call their own
                // handler and all pass text through.
                case "msoAnimEffectCircle":
                    CreateMMLForCircleEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text); ;
                    break;

                case "msoAnimEffectCheckerboard":
                    CreateMMLForCheckerboard(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text);
                    break;

                case "msoAnimEffectPeek":
                    CreateMMLForPeekInEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text);
                    break;

                case "msoAnimEffectSplit":
                    CreateMMLForSplitEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text);
                    break;

                case "msoAnimEffectSpiral":
                    CreateMMLForSpiralEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text);
                    break;

                case "msoAnimEffectDiamond":
                    CreateMMLForDiamondEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text);
                    break;

                case "msoAnimEffectPlus":
                    CreateMMLForPlusEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text);
                    break;

                // "msoAnimEffectArcUp" without "Path" goes to the curve-up handler without text.
                // "msoAnimEffectPathArcUp" is a separate case that reaches the path handler
                // instead.
                case "msoAnimEffectArcUp":
                    CreateMMLForCurveUpEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation);
                    break;

                // Wedge receives both flags.
                case "msoAnimEffectWedge":
                    CreateMMLForWedgeEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text);
                    break;

                // The font cases below never pass text, only subAnimation. ChangeFont and
                // ChangeFontSize have their own handlers. ChangeFontStyle shares its handler with
                // BoldReveal.
                case "msoAnimEffectChangeFont":
                    CreateMMLForChangeFont(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation);
                    break;

                // ChangeFontColor's handler is also called for BrushOnColor and ColorWave further
                // down. All three names produce the same output for the same inputs.
                case "msoAnimEffectChangeFontColor":
                    CreateMMLForChangeFontColor(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation);
                    break;

                case "msoAnimEffectChangeFontStyle":
                    CreateMMLForChangeFontStyle(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation);
                    break;

                // BoldReveal makes exactly the call ChangeFontStyle makes, so the two names cannot
                // be told apart downstream.
                case "msoAnimEffectBoldReveal":
                    CreateMMLForChangeFontStyle(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation);
                    break;

                case "msoAnimEffectChangeFontSize":
                    CreateMMLForChangeFontSize(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation);
                    break;

                // Fill color and line color receive text. Transparency, between them, receives
                // only subAnimation.
                case "msoAnimEffectChangeFillColor":
                    CreateMMLForChangeFillColor(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text);
                    break;

                case "msoAnimEffectTransparency":
                    CreateMMLForTransparency(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation);
                    break;

                case "msoAnimEffectChangeLineColor":
                    CreateMMLForChangeLineColor(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text);
                    break;

                // Flicker passes text. BoldFlash and BrushOnUnderline below do not.
                case "msoAnimEffectFlicker":
                    CreateMMLForFlickerEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text);
                    break;

                case "msoAnimEffectBoldFlash":
                    CreateMMLForBoldFlash(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation);
                    break;

                case "msoAnimEffectBrushOnUnderline":
                    CreateMMLForBrushOnUnderLine(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation);
                    break;

                // BrushOnColor reuses the ChangeFontColor handler unchanged.
                case "msoAnimEffectBrushOnColor":
                    CreateMMLForChangeFontColor(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation);
                    break;

                // FlashBulb has its own handler and receives text.
                case "msoAnimEffectFlashBulb":
                    CreateMMLForFlashBulb(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text);
                    break;

                // ColorWave is the third name routed to the ChangeFontColor handler.
                case "msoAnimEffectColorWave":
                    CreateMMLForChangeFontColor(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation);
                    break;

                // ComplementaryColor2, ComplementaryColor and ContrastingColor all make this same
                // call with no name argument. Their output is identical for the same inputs.
                case "msoAnimEffectComplementaryColor2":
                    CreateMMLForComplementaryColor2(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text);
                    break;

                case "msoAnimEffectComplementaryColor":
                    CreateMMLForComplementaryColor2(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text);
                    break;

                case "msoAnimEffectContrastingColor":
                    CreateMMLForComplementaryColor2(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text);
                    break;

                // ColorBlend gets its own handler with text.
                case "msoAnimEffectColorBlend":
                    CreateMMLForColorBlend(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text);
                    break;

                // Lighten's handler is shared with Desaturate further down, and neither receives
                // text.
                case "msoAnimEffectLighten":
                    CreateMMLForLightenEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation);
                    break;

                // StyleEmphasis receives subAnimation only.
                case "msoAnimEffectStyleEmphasis":
                    CreateMMLForStyleEmphasis(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation);
                    break;

                // GrowShrink, Blast, GrowWithColor, VerticalGrow and Wave below make this
                // identical call. No name is forwarded, so for the same inputs all five produce
                // the same result.
                case "msoAnimEffectGrowShrink":
                    CreateMMLForGrowShrink(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text);
                    break;

                case "msoAnimEffectBlast":
                    CreateMMLForGrowShrink(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text);
                    break;

                case "msoAnimEffectGrowWithColor":
                    CreateMMLForGrowShrink(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text);
                    break;

                case "msoAnimEffectVerticalGrow":
                    CreateMMLForGrowShrink(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text);
                    break;

                case "msoAnimEffectWave":
                    CreateMMLForGrowShrink(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text);
                    break;

                // Teeter shares the shimmer handler with the lowercase "custom" name. Teeter
                // passes true where "custom" passes false.
                case "msoAnimEffectTeeter":
                    CreateMMLForShimmerEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, true);
                    break;

                // Darken receives subAnimation but not text.
                case "msoAnimEffectDarken":
                    CreateMMLForDarkenEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation);
                    break;

                // Blinds, Wheel, Wipe, RandomBars, Dissolve, Strips, GrowAndTurn, Unfold and Whip
                // below each map to one handler of their own, and every one receives text. Wheel's
                // handler is named CreateMMLForWheelsEffect.
                case "msoAnimEffectBlinds":
                    CreateMMLForBlindsEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text);
                    break;

                case "msoAnimEffectWheel":
                    CreateMMLForWheelsEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text);
                    break;

                case "msoAnimEffectWipe":
                    CreateMMLForWipeEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text);
                    break;

                case "msoAnimEffectRandomBars":
                    CreateMMLForRandomBars(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text);
                    break;

                case "msoAnimEffectDissolve":
                    CreateMMLForDissolveEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text);
                    break;

                case "msoAnimEffectStrips":
                    CreateMMLForStripsEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text);
                    break;

                case "msoAnimEffectGrowAndTurn":
                    CreateMMLForGrowAndTurnEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text);
                    break;

                case "msoAnimEffectUnfold":
                    CreateMMLForUnFoldEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text);
                    break;

                case "msoAnimEffectWhip":
                    CreateMMLForWhipEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text);
                    break;

                // Bounce forwards animationType even though it is the only name reaching this
                // handler. Inside this case that value always equals "msoAnimEffectBounce". The
                // Path bounce names further down go to the path handler, not here.
                case "msoAnimEffectBounce":
                    CreateMMLForBounceEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text,animationType);
                    break;

                // Flip receives subAnimation only.
                case "msoAnimEffectFlip":
                    CreateMMLForFlipEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation);
                    break;

                // Desaturate makes exactly the call Lighten makes.
                case "msoAnimEffectDesaturate":
                    CreateMMLForLightenEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation);
                    break;

                // The six straight-line names, DiagonalDownRight, DiagonalUpRight, Left, Right,
                // Down and Up, all reach this handler with animationType. The string is the only
                // input that differs among them. For example, "msoAnimEffectPathLeft" arrives with
                // animationType equal to "msoAnimEffectPathLeft".
                case "msoAnimEffectPathDiagonalDownRight":
                    CreateMMLForDiagonalDownRightEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathDiagonalUpRight":
                    CreateMMLForDiagonalDownRightEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathLeft":
                    CreateMMLForDiagonalDownRightEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathRight":
                    CreateMMLForDiagonalDownRightEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathDown":
                    CreateMMLForDiagonalDownRightEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathUp":
                    CreateMMLForDiagonalDownRightEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                // From here to the last case before default, 59 names, starting with
                // "msoAnimEffectCustom", share the path handler and each forwards animationType.
                // As with the straight-line group, that string is the only input that lets the
                // handler vary by name.
                case "msoAnimEffectCustom":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                // The star, polygon and shape names below differ from one another only in the
                // animationType value they forward.
                case "msoAnimEffectPath4PointStar":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPath5PointStar":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPath6PointStar":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPath8PointStar":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathDiamond":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathHexagon":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathEqualTriangle":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathOctagon":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathParallelogram":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathPentagon":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathRightTriangle":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathTrapezoid":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathSquare":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                // The Turn names and StairsDown also go to the same path handler with their own
                // name string.
                case "msoAnimEffectPathTurnDown":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathZigzag":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathStairsDown":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathTurnRight":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathTurnUp":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathTurnUpRight":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathHeart":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathTeardrop":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathFootball":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathCircle":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathCrescentMoon":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                // These Path arc cases are separate from the plain "msoAnimEffectArcUp" case
                // above, which uses the curve-up handler and drops text.
                case "msoAnimEffectPathArcDown":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathArcLeft":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathArcRight":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathArcUp":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                // "msoAnimEffectPathBounceLeft" and "msoAnimEffectPathBounceRight" go to the path
                // handler. Only the exact "msoAnimEffectBounce" reaches the bounce handler.
                case "msoAnimEffectPathBounceLeft":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathBounceRight":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathCurvyLeft":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathCurvyRight":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathDecayingWave":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathHeartbeat":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathFunnel":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                // The curve and wave names continue the shared path group. Each passes text as
                // well as animationType.
                case "msoAnimEffectPathSCurve1":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathSCurve2":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathSineWave":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathSpiralLeft":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathSpiralRight":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathSpring":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathWave":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathBean":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathBuzzsaw":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathCurvedSquare":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathCurvedX":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathCurvyStar":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                // The figure-eight and remaining outline names are all part of the same path
                // group.
                case "msoAnimEffectPathFigure8Four":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathHorizontalFigure8":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathInvertedSquare":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathInvertedTriangle":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathLoopdeLoop":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathNeutron":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathPeanut":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathPlus":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathPointyStar":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                case "msoAnimEffectPathSwoosh":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                // This is the last of the 59 names that share the path handler.
                case "msoAnimEffectPathVerticalFigure8":
                    CreateMMLForPathPointStarEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation, text, animationType);
                    break;

                // Reached for any name not listed above, including null, since a null string
                // matches no case label, and an empty string. For example, "msoAnimEffectfade",
                // which differs from Fade only in letter case, lands here and calls the fade
                // handler exactly as the explicit Fade case does.
                default:
                    CreateMMLForFadeEffect(startFrame, endFrame, depth, clipMML, aAttribute, clipPos, objectMomentFrame, subAnimation);
                    break;
            }
        }

    }
}
