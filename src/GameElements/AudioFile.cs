using System;
using System.Xml;
using System.Windows.Forms;
using System.Collections.Specialized;
using Gulix;
using Gulix.Audio;

namespace BlindShark.GameElements
{
	/// <summary>
	/// All the things relative to an
	/// audio file to be played
	/// </summary>
	public class AudioFile
	{
        //general informations
		private string sFilename;
		private string sDescription;
        private string sClue;
        
        //standard answers
		private StringCollection sAnswers;

        /// <summary>
        /// Default Constructor
        /// </summary>
		public AudioFile()
		{
			// The answer list is never null, so IsCorrect and SaveToXml can iterate it directly.
			sAnswers=new StringCollection();
		}

        //Methods to load the audiofile's informations from an
        //XML file

        /// <summary>
        /// Saves the information relative to a certain audio file
        /// </summary>
        /// <param name="xWriter">an object for writing into an xml file</param>
        public void SaveToXml(XmlTextWriter xWriter)
        {
            xWriter.WriteStartElement("track");
            xWriter.WriteAttributeString("description", sDescription);
            xWriter.WriteAttributeString("filename", sFilename);
            xWriter.WriteAttributeString("clue", sClue);
            // One answer element per accepted title, each with a text attribute, matching what
            // ReadFromXml reads back.
            foreach(string s in sAnswers)
            {
                xWriter.WriteStartElement("answer");
                xWriter.WriteAttributeString("text", s);
                xWriter.WriteEndElement();
            }
            xWriter.WriteEndElement();
        }

        /// <summary>
        /// Read the song's options from an XML
        /// </summary>
        /// <param name="xNode"></param>
        /// <returns></returns>
        public bool ReadFromXml(XmlNode xNode)
        {
            // Nodes not named track are rejected and leave the fields unchanged.
            if(xNode.Name.Equals("track"))
            {
                // GetNamedItem returns null for a missing attribute, so .Value throws.
                // description, filename and clue are all required.
                sDescription=xNode.Attributes.GetNamedItem("description").Value;
                sFilename=xNode.Attributes.GetNamedItem("filename").Value;
                sClue=xNode.Attributes.GetNamedItem("clue").Value;
                foreach(XmlNode n in xNode.ChildNodes)
                {
                    if(n.Name.Equals("answer"))
                        AddAnswer(n.Attributes.GetNamedItem("text").Value);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Add a standard answer to the list of already existing answers
        /// </summary>
        /// <param name="answer"></param>
        public bool AddAnswer(string answer)
        {
            // StringCollection.Contains is an exact, case-sensitive match, so case variants are
            // stored separately.
            if(sAnswers.Contains(answer))
                return false;
            sAnswers.Add(answer);
            return true;
        }

        /// <summary>
        /// Remove an unwanted answer
        /// </summary>
        /// <param name="answer"></param>
        public void RemoveAnswer(string answer)
        {
            sAnswers.Remove(answer);
        }

        /// <summary>
        /// Check if a proposition is correct
        /// </summary>
        /// <param name="proposition">the answer to check</param>
        /// <param name="error">the tolerancy for error</param>
        /// <returns>true if the proposition is acceptable, otherwise false</returns>
        public bool IsCorrect(string proposition, float error)
        {
            bool accepted=false;
            // The tolerance is relative to the proposition's length. An edit distance of 1 on an
            // 8-character proposition gives 1/8 = 0.125, which error 0.2 accepts.
            int pLen=proposition.Length;
            foreach(string s in sAnswers)
            {
            	// The cast makes this a float division. An empty proposition gives infinity or
            	// NaN, which no finite error accepts.
            	if((float)StringCompare.Levenshtein(proposition,s)/pLen<=error)
                {
                    accepted=true;break;    
                }
            }
            return accepted;
        }

        //accessors
        public string Filename
        {
            get { return sFilename; }
            set { sFilename=value; }
        }

        public string Description
        {
            get { return sDescription; }
            set { sDescription=value; }
        }

        public string Clue
        {
            get { return sClue; }
            set { sClue=value; }
        }

        public StringCollection Answers
        {
            // Returns the live collection. Adding through it bypasses AddAnswer's duplicate check.
            get { return sAnswers; }
        }

        /// <summary>
        /// <returns>the File Description</returns>
        public override string ToString()
        {
            return sDescription;
        }
    }
}
