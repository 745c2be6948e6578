using System;
using System.Windows.Forms;

namespace CampaignGenerator
{
    public class frmDetails : Form
    {
        public frmDetails(Entity entity, EntityType entityType, int currency)
        {
            throw new NotImplementedException("issue 9");
        }

        public Entity getEntity()
        {
            throw new NotImplementedException("issue 9");
        }

        public int getCurrency()
        {
            throw new NotImplementedException("issue 9");
        }
    }
}
