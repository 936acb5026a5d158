/*
 * Reads a slide's transition settings from the attributes of its transition element into a new
 * Transition object. parseTransitionXml copies the click and time advance flags, advance time,
 * speed, name, sound path and sound-loop flag, then builds TransitionSettings from the name and
 * speed through ExtraFunctions. Parse failures are logged and rethrown as RensaLioException
 * warnings.
 */
using System;
using System.Collections;
using System.Xml;
using WelteVan.APException;


namespace WelteVan.CM.Rebuild.Flash
{
    /// <summary>
    /// Description: This class is used to store information
    ///              about the slide transition details.
    ///              
    /// Other Class used: None
    /// </summary>
    [CLSCompliant(true)]
    internal class Transition:IDisposable,IEnumerable
    {
        #region Public Class Members

        /// <summary>
        /// Previous Slide Title
        /// </summary>
        internal string slideTitle = "";
        /// <summary>
        /// Transition Setting stored in this variable
        /// </summary>
        internal string transitionSettings = "";
        /// <summary>
        /// Variable to store whether the slide is advanced
        /// On Click
        /// </summary>
        internal bool advanceOnClick=false;
      
        /// <summary>
        ///Variable to store whether the slide is advanced
        /// On Time
        /// </summary>
        internal bool advanceOnTime=false;

        /// <summary>
        ///Variable to store the time whether the slide is
        ///To be advanced 
        /// </summary>
        internal double advanceTime = 0;
      
        /// <summary>
        /// Variable to store the Transition Speed
        /// </summary>
        internal string transitionSpeed = "";

        /// <summary>
        /// Variable to story the transition Name
        /// </summary>
        internal string transitionName = "";

        /// <summary>
        /// Variable to storetheMP3 Sound Name
        /// </summary>
        internal string soundpath = "";
        /// <summary>
        /// True only when the LoopSoundUntilNext attribute equals t, ignoring case and surrounding
        /// spaces.
        /// </summary>
        internal bool loopSoundUntilNext = false;

        /// <summary>
        /// Exception object that parseTransitionXml fills and rethrows on malformed XML. It is set
        /// through the write-only CmExcep property, and other failures replace it with a new
        /// instance.
        /// </summary>
        internal WelteVan.APException.RensaLioException cmExcep;
        

        #endregion
        #region Public Class functions
            internal string SlideTitle
        {
            get {return slideTitle;}
            set { slideTitle = value; }
        }

        internal string Soundpath
        {
            get { return soundpath; }
            set { soundpath = value; }
        }

        internal string TransitionSettings
        {
            get { return transitionSettings; }
            set { transitionSettings = value; }
        }
        internal bool AdvanceOnClick
        {
            get { return advanceOnClick; }
            set { advanceOnClick = value; }
        }

        internal bool LoopSoundUntilNext
        {
            get { return loopSoundUntilNext; }
            set { loopSoundUntilNext = value; }
        }


        internal bool AdvanceOnTime
        {
            get { return advanceOnTime; }
            set { advanceOnTime = value; }
        }
      
        internal double AdvanceTime
        {
            get { return advanceTime; }
            set { advanceTime = value; }
        }
      
        internal string TransitionSpeed
        {
            get { return transitionSpeed; }
            set { transitionSpeed  = value; }
        }
        
        internal string TransitionName
        {
            get { return transitionName; }
            set { transitionName = value; }
        }


        internal WelteVan.APException.RensaLioException CmExcep 
        {
            set { cmExcep = value; }

        }

        /// <summary>
        /// This function parses the transition xml and stores
        /// different information about transition in class data members
        /// </summary>
	internal Transition parseTransitionXml(string xmlTransition, string slideTitle)
        {

            // Results go into a new Transition that carries the given slide title, and this
            // instance is used only as the parser and exception holder.
            Transition transitionObj = new Transition();
            transitionObj.SlideTitle = slideTitle;

            
                        System.Xml.XmlDocument objDoc =null;
                        try
                        {
                            objDoc = new System.Xml.XmlDocument();
                            objDoc.LoadXml(xmlTransition);
                            System.Xml.XmlNode transitionNode = null;

                            // Only the first transition element is read. If none exists the node
                            // stays null, and the attribute access below throws, which ends in the
                            // general catch and is rethrown as a warning.
                            if (objDoc.SelectSingleNode("//transition") != null)
                                transitionNode = objDoc.SelectSingleNode("//transition");

                            if (((XmlElement)transitionNode).Attributes.GetNamedItem("advanceonclick") != null)
                            {
                                // For the two advance flags, only f turns the flag off and any
                                // other value turns it on. A missing attribute keeps the default
                                // false.
                                if (((XmlElement)transitionNode).Attributes.GetNamedItem("advanceonclick").Value.ToLower().Trim() == "f")
                                    transitionObj.AdvanceOnClick = false;
                                else
                                    transitionObj.AdvanceOnClick = true;
                            }
                            if (((XmlElement)transitionNode).Attributes.GetNamedItem("advanceontime") != null)
                            {
                                if (((XmlElement)transitionNode).Attributes.GetNamedItem("advanceontime").Value.ToLower().Trim() == "f")
                                    transitionObj.AdvanceOnTime = false;
                                else
                                    transitionObj.AdvanceOnTime = true;
                            }
                            if (((XmlElement)transitionNode).Attributes.GetNamedItem("advancetime") != null)
                                transitionObj.AdvanceTime = Convert.ToDouble(((XmlElement)transitionNode).Attributes.GetNamedItem("advancetime").Value);
                            if (((XmlElement)transitionNode).Attributes.GetNamedItem("speed") != null)
                                transitionObj.TransitionSpeed = ((XmlElement)transitionNode).Attributes.GetNamedItem("speed").Value;
                            if (((XmlElement)transitionNode).Attributes.GetNamedItem("name") != null)
                                transitionObj.TransitionName = ((XmlElement)transitionNode).Attributes.GetNamedItem("name").Value;

                            if (((XmlElement)transitionNode).Attributes.GetNamedItem("soundpath") != null)
                                transitionObj.soundpath = ((XmlElement)transitionNode).Attributes.GetNamedItem("soundpath").Value;

                            if (((XmlElement)transitionNode).Attributes.GetNamedItem("LoopSoundUntilNext")!=null)
                            {
                                // Unlike the advance flags, this flag is on only for t, so any
                                // other value, an empty one included, leaves the sound unlooped.
                                if (((XmlElement)transitionNode).Attributes.GetNamedItem("LoopSoundUntilNext").Value.ToLower().Trim() == "t")
                                    transitionObj.LoopSoundUntilNext = true;
                                else
                                    transitionObj.LoopSoundUntilNext = false;
                            }
                            // Settings are built only after both name and speed are read, because
                            // both go into SetTransitionSettings. An empty name leaves
                            // TransitionSettings empty.
                            if (transitionObj.TransitionName != "")
                                transitionObj.TransitionSettings = ExtraFunctions.SetTransitionSettings(transitionObj.TransitionName, transitionObj.TransitionSpeed);
                        }
                        catch (System.Xml.XmlException Exp)
                        {
                            // Malformed XML reuses the exception object set through CmExcep,
                            // recording the message, full text and inner exception, and logs it
                            // under a fixed tag before rethrowing.
                            cmExcep.CustomisedMessage = Exp.Message;
                            cmExcep.Description = Exp.ToString() + "\r\n" + (Exp.InnerException != null ? Exp.InnerException.ToString() : "null");
                            cmExcep.SetExceptionType = RensaLioException.ExceptionType.Warning;                            
                            cmExcep.WriteLog(cmExcep.SetLogFilePath, "Transition_187");
                            throw cmExcep;
                        }
                        catch (System.Exception ex)
                        {
                            // Any other failure, such as a missing transition element or a bad
                            // advancetime number, gets a fresh RensaLioException that replaces the
                            // stored one.
                            cmExcep = new RensaLioException();
                            cmExcep.CustomisedMessage = ex.Message;
                            cmExcep.Description = ex.ToString() + "\r\n" + (ex.InnerException != null ? ex.InnerException.ToString() : "null");
                            cmExcep.SetExceptionType = RensaLioException.ExceptionType.Warning;                            
                            cmExcep.WriteLog(cmExcep.SetLogFilePath, "Transition_196");
                            throw cmExcep;
                        }
                        finally
                        {
                            xmlTransition = null;
                        }
            

              
            
             return transitionObj;
           

        }
        #endregion
        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion
        #region IEnumerable Members
        public IEnumerator GetEnumerator()
        {
            return null;
        }
        #endregion


    }
}
