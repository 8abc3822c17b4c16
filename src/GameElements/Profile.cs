using System;
using System.Xml;
using System.Text;

namespace BlindShark.GameElements
{
    /// <summary>
    /// A player's profile
    /// </summary>
    public class Profile
    {
        //all the information
        private string sName;
        private string sPictureFile;
        private string sDescription;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public Profile()
        {
        }

        /// <summary>
        /// Constructor initialising an existing profile into
        /// this instance
        /// </summary>
        /// <param name="filename"></param>
        public Profile(string filename)
        {
            // The result of ReadFromXml is not checked here, so fields the read never reached stay
            // null.
            ReadFromXml(filename);
        }

        /// <summary>
        /// Save the profile in a new file
        /// </summary>
        /// <param name="saveFile">the filename in which to save</param>
        public void SaveToXml(string saveFile)
        {
            // Starts as null so the finally block can tell whether the writer was ever created.
            XmlTextWriter xWriter=null;
            try
            {
                xWriter=new XmlTextWriter(saveFile, Encoding.UTF8);
                xWriter.Formatting=Formatting.Indented;
                // Writes an XML declaration marked standalone.
                xWriter.WriteStartDocument(true);
                xWriter.WriteStartElement("playerProfile");
                    // Attribute order matters: ReadFromXml expects name first and pictureFile
                    // second.
                    xWriter.WriteAttributeString("name", sName);
                    xWriter.WriteAttributeString("pictureFile", sPictureFile);
                    xWriter.WriteStartElement("description");
                        xWriter.WriteString(sDescription);
                    xWriter.WriteEndElement();
                xWriter.WriteEndElement();
                xWriter.WriteEndDocument();
                xWriter.Flush();
                xWriter.Close();
            }
            finally
            {
                if(xWriter!=null)
                    xWriter.Close();
            }
        }

        /// <summary>
        /// Read the inofrmation about the profile from an XML file
        /// </summary>
        /// <param name="fileName">the file to read from</param>
        /// <returns>true if the reading succeded, false otherwise</returns>
        public bool ReadFromXml(string fileName)
        {
            XmlTextReader xr=new XmlTextReader(fileName);
            // With no resolver, external DTDs and entities referenced by the file are not fetched.
            xr.XmlResolver=null;

            try
            {
                if(!xr.ReadToFollowing("playerProfile"))
                    return false;
                // Attributes are read by position. A profile whose first two attributes are not
                // exactly name then pictureFile is rejected.
                if(!xr.MoveToFirstAttribute())
                    return false;
                if(xr.Name.Equals("name"))
                    sName=xr.Value;
                else
                    return false;
                if(!xr.MoveToNextAttribute())
                    return false;
                if(xr.Name.Equals("pictureFile"))
                    sPictureFile=xr.Value;
                else
                    return false;
                if(!xr.ReadToFollowing("description"))
                    return false;
                sDescription=xr.ReadString();
            }
            catch(Exception)
            {
                // A missing file or malformed XML is reported as false. Fields assigned before the
                // failure keep their new values.
                return false;
            }
            finally
            {
                xr.Close();
            }
            return true;
        }

        //accessors
        public string Name
        {
            get { return sName; }
            set { sName=value; }
        }

        public string PictureFile
        {
            get { return sPictureFile; }
            set { sPictureFile=value; }
        }

        public string Description
        {
            get { return sDescription; }
            set { sDescription=value; }
        }
    }
}
