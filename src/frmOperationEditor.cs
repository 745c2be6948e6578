using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CampaignGenerator
{
    public class frmOperationEditor : Form
    {
        public frmOperationEditor(MapManager mapmanager, List<Nation> nations)
        {
            throw new NotImplementedException("issue 8");
        }
    }
}
