using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace CampaignGenerator
{
    public class Serialization
    {
        /*************************************************************
        * Purpose  : To write the data into a binary file.
        * Pre      : string filename - the file to save the campaign.
        *            object toSerialize - the object to save.
        * Post     : The object is serialized and saved into a file name.
        *************************************************************/
        public static void Serialize(string filename, object toSerialize)
        {
            // FileMode.Create replaces any existing file, so the file holds only this object. The
            // using block closes the stream even when Serialize throws.
            using (Stream stream = File.Open(filename, FileMode.Create))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, toSerialize);
            }
        }

        /*************************************************************
        * Purpose  : To read an object from a binary file.
        * Pre      : string filename - the file with serialized campaigns.
        * Post     : The object in the file is unserialized and returned.
        *************************************************************/
        public static object Deserialize(string filename)
        {
            // Every failure while opening or reading the file is caught here. Callers get null
            // instead of an exception and must check for it.
            try
            {
                object toReturn = null;
                using (Stream openFileStream = File.Open(filename, FileMode.Open))
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    toReturn = formatter.Deserialize(openFileStream);
                }
                return toReturn;
            }
            catch (System.Exception e)
            {
                Logger.WriteToLog("Error:" + e.Message);
                System.Windows.Forms.MessageBox.Show("Unable to load campaign data from "
                    + filename + ". It may be necessary exit the program and delete "
                    + filename + ".", "Deserialization Error");
            }
            // Reached only after the catch block has logged the error and shown the message.
            return null;
        }
    }
}
