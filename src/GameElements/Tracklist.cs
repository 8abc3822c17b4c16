using System;
using System.Windows.Forms;
using System.Xml;
using System.Collections;
using System.Text;

namespace BlindShark.GameElements
{
    /// <summary>
    /// A list of audio files to play successively
    /// </summary>
    public class Tracklist
    {
        //the files
        private ArrayList lTracks;
        private string sDescription;
        private string sTitle;

        private string sFilename;

        //the current track index
        private int iCurrent;

        /// <summary>
        /// Constructor
        /// </summary>
        public Tracklist()
        {
            ClearTracks();
        }

        /// <summary>
        /// Clear all the tracks out of the tracklist
        /// </summary>
        public void ClearTracks()
        {
            // Null rather than empty. ResetList reads lTracks.Count, so it needs LoadTracks or
            // AddTrack to have run first.
            lTracks=null;
            // -1 means "no current track". Next and Current return null for it.
            iCurrent=-1;
        }

        /// <summary>
        /// Load the tracks from the current filename
        /// Beware : No exceptions ///
        /// </summary>
        public void LoadTracks()
        {
            ClearTracks();
            // sFilename is only set by ReadFromXml or SaveToXml, so one of them must run before
            // this.
            if (String.IsNullOrEmpty(sFilename))
                throw new ArgumentNullException("No Xml file specified");
            lTracks=new ArrayList();
            XmlDocument doc=new XmlDocument();
            doc.XmlResolver=null;
            // Load errors are not caught and reach the caller.
            doc.Load(sFilename);
            AudioFile f;
            // Finds track elements at any depth, in document order. AudioFile.ReadFromXml throws
            // if a track lacks one of its attributes.
            foreach (XmlNode node in doc.GetElementsByTagName("track"))
            {
                f=new AudioFile();
                f.ReadFromXml(node);
                lTracks.Add(f);
            }
            // Leaves the index at 0 when at least one track loaded, otherwise -1.
            ResetList();
        }

        /// <summary>
        /// Save the tracklist in a special file
        /// </summary>
        /// <param name="filename">The name of the destination file</param>
        public void SaveToXml(string filename)
        {
            XmlTextWriter xWriter=new XmlTextWriter(filename, Encoding.UTF8);
            xWriter.Formatting=Formatting.Indented;
            xWriter.WriteStartDocument(true);
            xWriter.WriteStartElement("tracklist");
            // title must stay the first attribute, because ReadFromXml only looks at the first
            // one.
            xWriter.WriteAttributeString("title", sTitle);
                xWriter.WriteStartElement("description");
                    xWriter.WriteString(sDescription);
                xWriter.WriteEndElement();
                    SaveTracks(xWriter);
            xWriter.WriteEndElement();
            xWriter.WriteEndDocument();
            xWriter.Flush();
            xWriter.Close();
            // Later LoadTracks calls reload from the file just written.
            sFilename=filename;
        }

        /// <summary>
        /// Save all the inner tracks into the file
        /// </summary>
        /// <param name="xWriter"></param>
        private void SaveTracks(XmlTextWriter xWriter)
        {
            xWriter.WriteStartElement("tracks");
            if(lTracks!=null)
            {
                foreach(AudioFile s in lTracks)
                    s.SaveToXml(xWriter);
            }
            xWriter.WriteEndElement();
        }

        /// <summary>
        /// Load basic informations about the tracklist
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public bool ReadFromXml(string filename)
        {
            // Assigned before parsing, so even a failed read changes the file LoadTracks will use.
            sFilename=filename;
            XmlTextReader xr=new XmlTextReader(filename);
            xr.XmlResolver=null;

            try
            {
                if(!xr.ReadToFollowing("tracklist"))
                    return false;
                if(!xr.MoveToFirstAttribute())
                    return false;
                // Only the first attribute is checked. A tracklist whose first attribute is not
                // title is rejected.
                if(xr.Name.Equals("title"))
                    sTitle=xr.Value;
                else
                    return false;
                if(!xr.ReadToFollowing("description"))
                    return false;
                sDescription=xr.ReadString();
            }
            catch(Exception)
            {
                return false;
            }
            finally
            {
                xr.Close();
            }
            return true;
        }

        /// <summary>
        /// Make the tracklist play from the beginning
        /// </summary>
        public void ResetList()
        {
            if(lTracks.Count>0)
                iCurrent=0;
            else
                iCurrent=-1;
        }

        /// <summary>
        /// Switch to the next track and returns it
        /// </summary>
        /// <returns></returns>
        public AudioFile Next()
        {
            // Once the list was empty (-1), Next never advances.
            if(iCurrent==-1)
                return null;
            // Past the end, each call keeps incrementing. With 3 tracks and index 2, Next sets 3
            // and returns null, and Current is then null too.
            iCurrent++;
            if(iCurrent>=lTracks.Count)
                return null;
            return ((AudioFile)lTracks[iCurrent]);
        }

        /// <summary>
        /// Add an audio file to the current list
        /// </summary>
        /// <param name="audioFile"></param>
        public void AddTrack(AudioFile audioFile)
        {
            // The index is left alone, so tracks added after ClearTracks only become current after
            // ResetList.
            if(lTracks==null)
                lTracks=new ArrayList();
            lTracks.Add(audioFile);
        }

        //accessors
        public AudioFile Current
        {
            get
            {
                if(iCurrent==-1)
                    return null;
                // An index past the end gives null instead of throwing.
                if(iCurrent>=lTracks.Count)
                    return null;
                return ((AudioFile)lTracks[iCurrent]);
            }
        }

        public int CountTracks
        {
            get
            {
                if(lTracks!=null)
                    return lTracks.Count;
                return 0;
            }
        }

        public string Title
        {
            get { return sTitle; }
            set { sTitle=value; }
        }

        public string Description
        {
            get { return sDescription; }
            set { sDescription=value; }
        }
    }
}
