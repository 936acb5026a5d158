/*
 * Defines a late-bound COM callback interface that reports conversion progress slide by slide.
 */
using System;
using System.Runtime.InteropServices;

namespace PRIRIRIO.PPT2FlashConvertor
{
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)] public interface iSlideEvents
    {
        /// <summary>
        /// Slide position and total are passed as doubles rather than integers.
        /// </summary>
        void SlideProcessedEvent(double currentslide, double totalslides, String msg);
        void SlideFlashCreatedEvent(double currentslide, double totalslides);
    }
}
