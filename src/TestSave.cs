/*
 * Writes a save file holding one line that switches on either the success task trigger or the
 * failure task trigger, chosen by victory. The file is written as soon as the object is
 * constructed.
 */
using System.Collections.Generic;

namespace CampaignGenerator
{
    public class TestSave : FileHandler
    {
        public TestSave(string savefile, bool victory)
            : base(savefile)
        {
            string failure = "{mission{Helpers{triggers{\"tasks/failure\"{on}}}}}";
            string success = "{mission{Helpers{triggers{\"tasks/success\"{on}}}}}";
            List<string> content = new List<string>();
            if (victory)
            {
                content.Add(success);
            }
            else
            {
                content.Add(failure);
            }
            FileArray = content;
            WriteFile();
        }
    }
}
