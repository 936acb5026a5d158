/*
 * Event payloads for the converter: MyEventArgs carries the slide number being converted and the
 * total to convert, and MyReturnEventArgs carries an XML string. Both are plain settable property
 * holders.
 */
using System;
namespace WelteVan.CM.Rebuild.Flash.PPT2XMLXP
{
    #region Event class
    public class MyEventArgs: EventArgs
    {
        private int m_PresentSlide;
        public int PresentSlide
        {
            get { return m_PresentSlide; }
            set { m_PresentSlide = value; }
        }

        private int m_TotalSlides;
        public int TotalSlides
        {
            get { return m_TotalSlides; }
            set { m_TotalSlides = value; }
        }
    }

    public class MyReturnEventArgs : EventArgs
    {
        private string m_XML;
        public string XML
        {
            get { return m_XML; }
            set { m_XML = value; }
        }
    }
    #endregion
}
