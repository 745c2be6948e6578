/*
 * Holds the data for one entity type as public fields, such as category, nation, date range, crew
 * seat roles, texture numbers, season and region. getSeats turns the seat fields into a list of
 * role names, keeping only the fields that are set. The texture helpers read the comma-separated
 * texnumber field, and only do so when texfile is also set. getTexNumber draws its pick from the
 * shared Campaign.random. The constructor leaves every string field null, and the code treats a
 * null seat or texture field as absent.
 */
using System;
using System.Collections.Generic;

namespace CampaignGenerator
{
    public class EntityType
    {
        public int category;
        public string type;
        public int nation;
        public string name;
        public int value;
        public string rarity;
        public DateTime startdate;
        public DateTime enddate;
        public string icon;
        public string picture;
        public string description;
        public string driver;
        public string driver2;
        public string charger;
        public string charger1;
        public string charger2;
        public string charger3;
        public string commander;
        public string gunner;
        public string gunner1;
        public string gunner2;
        public string gunner3;
        public string gunner4;
        public string gunner5;
        public string passenger;
        public string seat1;
        public string seat2;
        public string seat3;
        public string seat4;
        public string seat5;
        public string seat6;
        public string seat7;
        public string seat8;
        public string seat9;
        public string seat10;
        public string seat01;
        public string seat02;
        public string ro;
        /// <summary>
        /// Created empty by the constructor, so it is non-null unless code reassigns it.
        /// </summary>
        public List<string> members;
        public string texfile;
        /// <summary>
        /// Comma-separated texture numbers such as "1,2,3". The helpers below ignore it unless
        /// texfile is also non-null.
        /// </summary>
        public string texnumber;
        public int shield;
        public string inventory;
        public int season;
        public string region;

        /// <summary>
        /// A parameterless DateTime is DateTime.MinValue, so both dates start at the minimum date.
        /// All seat and texture strings stay null, which getSeats and the texture helpers read as
        /// not present.
        /// </summary>
        public EntityType()
        {
            startdate = new DateTime();
            enddate = new DateTime();
            members = new List<string>();
        }

        /// <summary>
        /// Returns the names of the seat fields that are non-null, in the fixed order driver,
        /// driver2, the chargers, commander, the gunners, passenger, seat1 to seat10, seat01,
        /// seat02, ro. Only null is checked, so an empty string still counts as a seat. If no seat
        /// is set, the list is empty.
        /// </summary>
        public List<string> getSeats()
        {
            List<string> list = new List<string>();
            if (this.driver != null)
            { list.Add("driver"); }
            if (this.driver2 != null)
            { list.Add("driver2"); }
            if (this.charger != null)
            { list.Add("charger"); }
            if (this.charger1 != null)
            { list.Add("charger1"); }
            if (this.charger2 != null)
            { list.Add("charger2"); }
            if (this.charger3 != null)
            { list.Add("charger3"); }
            if (this.commander != null)
            { list.Add("commander"); }
            if (this.gunner != null)
            { list.Add("gunner"); }
            if (this.gunner1 != null)
            { list.Add("gunner1"); }
            if (this.gunner2 != null)
            { list.Add("gunner2"); }
            if (this.gunner3 != null)
            { list.Add("gunner3"); }
            if (this.gunner4 != null)
            { list.Add("gunner4"); }
            if (this.gunner5 != null)
            { list.Add("gunner5"); }
            if (this.passenger != null)
            { list.Add("passenger"); }
            if (this.seat1 != null)
            { list.Add("seat1"); }
            if (this.seat2 != null)
            { list.Add("seat2"); }
            if (this.seat3 != null)
            { list.Add("seat3"); }
            if (this.seat4 != null)
            { list.Add("seat4"); }
            if (this.seat5 != null)
            { list.Add("seat5"); }
            if (this.seat6 != null)
            { list.Add("seat6"); }
            if (this.seat7 != null)
            { list.Add("seat7"); }
            if (this.seat8 != null)
            { list.Add("seat8"); }
            if (this.seat9 != null)
            { list.Add("seat9"); }
            if (this.seat10 != null)
            { list.Add("seat10"); }
            if (this.seat01 != null)
            { list.Add("seat01"); }
            if (this.seat02 != null)
            { list.Add("seat02"); }
            if (this.ro != null)
            { list.Add("ro"); }
            return list;
        }

        /// <summary>
        /// Splits on commas without trimming, and each part must equal the argument exactly. With
        /// texnumber "1, 2" the parts are "1" and " 2", so "2" does not match.
        /// </summary>
        public bool hasTexNumber(string TextureNumber)
        {
            if (texfile != null && texnumber != null)
            {
                foreach (string number in this.texnumber.Split(','))
                {
                    if (number.Equals(TextureNumber))
                    {
                        return true;
                    }                
                }
            }
            return false;
        }

        public string getTexNumber()
        {
            if (texfile != null && texnumber != null)
            {
                string [] texlist = this.texnumber.Split(',');
                // Next(Length + 1) yields 0 to Length. A result of Length falls outside the array
                // and gives null. With three numbers, each number and null have a 1 in 4 chance.
                int index =  Campaign.random.Next(texlist.Length + 1);
                if (index < texlist.Length)
                { return texlist[index]; }
            }
            return null;
        }

        /// <summary>
        /// Returns the raw comma-split parts, or null when either texfile or texnumber is missing.
        /// </summary>
        public string [] getTexNumbers()
        {
            if (texfile != null && texnumber != null)
            {
                return this.texnumber.Split(',');
            }
            return null;
        }
    }
}
