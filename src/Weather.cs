/*
 * Builds the environment settings file for one mission and returns its set name. It draws day or
 * night and a sun angle from the shared Campaign.random, picks lighting colors and a sky texture
 * for morning, day, evening or night, then adds haze distances and, by map season and region,
 * snow, rain, thunder, ambient sound or a dust video overlay. Lines gather in a FileHandler and
 * reach disk only at WriteFile at the end. Every choice comes from the one generator, so the
 * number and order of draws decide the result for a given seed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CampaignGenerator
{
    public static class Weather
    {
        /// <summary>
        /// Picks an entry uniformly at random; the list must not be empty, since index 0 of an
        /// empty list throws.
        /// </summary>
        private static string getSky(List<string> skies)
        {
            int index = Campaign.random.Next(skies.Count);
            return skies[index];
        }

        public static string writeWeather(Settings settings, Map map)        
        {
            // The returned set name mirrors the path of the written file under the environment
            // folder.
            string set = "single/DCG/DCGmission/DCGenvironment";
            string file = settings.GameFolder + "\\mods\\Campaign\\resource\\set\\environment\\single\\DCG\\DCGmission\\DCGenvironment.set";
            

            bool isNight = false;
            // Next(6) gives 0..5, so one mission in six is at night unless night battles are
            // switched off.
            int i = Campaign.random.Next(6);
            if (!settings.Nonightbattles && i == 0)
                isNight = true;

            // The angle spans 12..167 degrees: below 45 counts as morning, above 135 as evening,
            // otherwise day; at night it still sets the light direction.
            int lightangle = Campaign.random.Next(156) + 12;
            double lightradians = Convert.ToDouble(lightangle) * (Math.PI / 180);
            string skyimage = string.Empty;
            string soundloop = string.Empty;

            float lightsIntensity;
            float night_vision;
            float color_saturation;
            Color ambient, diffuse, specular, haze, hh_ambient, hh_diffuse, ha_ambient, ha_diffuse;

            // textures for sky, morning, afternoon, evening and night
            List<string> skylistmorning = new List<string>();
            List<string> skylistday = new List<string>();
            List<string> skylistevening = new List<string>();
            List<string> skylistnight = new List<string>();

            // add morning textures
            skylistmorning.Add("morning_01");
            skylistmorning.Add("morning_02");
            skylistmorning.Add("morning_03");

            // add day textures
            skylistday.Add("day_01");
            skylistday.Add("day_02");
            skylistday.Add("day_03");
            skylistday.Add("day_crete");
            skylistday.Add("day_dubovka");
            skylistday.Add("day_escape");
            skylistday.Add("day_moskow");
            skylistday.Add("day_sevastopol");
            skylistday.Add("day_shtrafbat");

            // add evening textures
            skylistevening.Add("evening_01");
            skylistevening.Add("evening_02");
            skylistevening.Add("evening_03");
            skylistevening.Add("evn_factory");

            // add night textures
            skylistnight.Add("night_01");
            skylistnight.Add("night_02");
            skylistnight.Add("night_03");
            skylistnight.Add("night_04");
            skylistnight.Add("night_05");
            skylistnight.Add("night_o1");
            skylistnight.Add("night_torch");

            if (isNight)
            {
                skyimage = getSky(skylistnight);
                lightsIntensity = 0.2f;
                night_vision = 0.7f;
                color_saturation = 1.0f;
                ambient = Color.FromArgb(16, 20, 25);
                diffuse = Color.FromArgb(24, 24, 32);
                specular = Color.Black;
                haze = Color.FromArgb(18, 19, 30);
                hh_ambient = Color.FromArgb(19, 19, 19);
                hh_diffuse = Color.FromArgb(105, 105, 105);
                ha_ambient = Color.FromArgb(7, 7, 7);
                ha_diffuse = Color.FromArgb(35, 35, 35);
                // Night ambience is added only outside season 1 and region 3; s of 0..5, six
                // chances in ten, gives world/night/00 to world/night/05.
                if (map.Season != 1 && !map.inRegion(3))
                {

                    int s = Campaign.random.Next(10);
                    if (s < 6)
                        soundloop = "world/night/0" + s.ToString(); //night amb sounds
                }
            }
            else if (lightangle < 45)
            {
                skyimage = getSky(skylistmorning);
                lightsIntensity = 0.12f;
                night_vision = 0.13f;
                color_saturation = 1.00f;
                ambient = Color.FromArgb(75, 67, 72);
                diffuse = Color.FromArgb(129, 123, 103);
                specular = Color.FromArgb(0, 5, 30);
                haze = Color.FromArgb(190, 184, 187);
                hh_ambient = Color.FromArgb(53, 53, 53);
                hh_diffuse = Color.FromArgb(149, 149, 149);
                ha_ambient = Color.FromArgb(76, 76, 76);
                ha_diffuse = Color.FromArgb(191, 191, 191);
            }
            else if (lightangle > 135)
            {
                // Evening uses the same lighting values as morning and differs only in the sky
                // texture list.
                skyimage = getSky(skylistevening);
                lightsIntensity = 0.12f;
                night_vision = 0.13f;
                color_saturation = 1.00f;
                ambient = Color.FromArgb(75, 67, 72);
                diffuse = Color.FromArgb(129, 123, 103);
                specular = Color.FromArgb(0, 5, 30);
                haze = Color.FromArgb(190, 184, 187);
                hh_ambient = Color.FromArgb(53, 53, 53);
                hh_diffuse = Color.FromArgb(149, 149, 149);
                ha_ambient = Color.FromArgb(76, 76, 76);
                ha_diffuse = Color.FromArgb(191, 191, 191);
            }
            else
            {
                skyimage = getSky(skylistday);
                lightsIntensity = 0.1f;
                night_vision = 0.13f;
                color_saturation = 0.9f;
                ambient = Color.FromArgb(61, 63, 68);
                diffuse = Color.FromArgb(152, 152, 145);
                specular = Color.FromArgb(0, 24, 56);
                haze = Color.FromArgb(210, 235, 247);
                hh_ambient = Color.FromArgb(43, 43, 43);
                hh_diffuse = Color.FromArgb(216, 216, 216);
                ha_ambient = Color.FromArgb(79, 79, 79);
                ha_diffuse = Color.FromArgb(235, 235, 235);
            }

            // allies and enemies share the user values
            Color hh_ally_ambient = hh_ambient;
            Color hh_ally_diffuse = hh_diffuse;
            Color ha_ally_ambient = ha_ambient;
            Color ha_ally_diffuse = ha_diffuse;
            Color hh_enemy_ambient = hh_ambient;
            Color hh_enemy_diffuse = hh_diffuse;
            Color ha_enemy_ambient = ha_ambient;
            Color ha_enemy_diffuse = ha_diffuse;

            // initialize the setting file
            FileHandler wx = new FileHandler(file);

            wx.FileArray.Add("{environment");
            wx.FileArray.Add("\t{light");

            // set the sun angle based on the current light angle value
            double lightxangle = -Math.Cos(lightradians);
            double lightyangle = 0;
            double lightzangle = -Math.Sin(lightradians);
            wx.FileArray.Add("\t\t{direction " + Local.DoubleToString(lightxangle, "F3") + " " + Local.DoubleToString(lightyangle, "F3") + " " + Local.DoubleToString(lightzangle, "F3") + "}");
            // Colors print as lowercase ARGB hex; FromArgb(61, 63, 68) has alpha 255 and prints as
            // 0xff3d3f44.
            wx.FileArray.Add("\t\t{ambient 0x" + ambient.ToArgb().ToString("X8").ToLower() + "}");
            wx.FileArray.Add("\t\t{diffuse 0x" + diffuse.ToArgb().ToString("X8").ToLower() + "}");
            // The light block always gets white specular; the specular chosen for the time of day
            // is written as the shadow color further down.
            wx.FileArray.Add("\t\t{specular 0x" + Color.White.ToArgb().ToString("X8").ToLower() + "}");
            wx.FileArray.Add("\t\t{lightsIntensity " + Local.FloatToString(lightsIntensity, "F2") + "}");
            // Night writes the night flag and night_vision; any other time writes color_saturation
            // instead.
            if (isNight)
            {
                wx.FileArray.Add("\t\t{night}");
                wx.FileArray.Add("\t\t{night_vision " + Local.FloatToString(night_vision, "F2") + "}");
            }
            else
            {
                wx.FileArray.Add("\t\t{color_saturation " + Local.FloatToString(color_saturation, "F2") + "}");
            }
            wx.FileArray.Add("\t\t{humans_light");
            wx.FileArray.Add("\t\t\t{user_ambient 0x" + hh_ambient.ToArgb().ToString("X8").ToLower() + "}");
            wx.FileArray.Add("\t\t\t{user_diffuse 0x" + hh_diffuse.ToArgb().ToString("X8").ToLower() + "}");
            wx.FileArray.Add("\t\t\t{ally_ambient 0x" + hh_ally_ambient.ToArgb().ToString("X8").ToLower() + "}");
            wx.FileArray.Add("\t\t\t{ally_diffuse 0x" + hh_ally_diffuse.ToArgb().ToString("X8").ToLower() + "}");
            wx.FileArray.Add("\t\t\t{enemy_ambient 0x" + hh_enemy_ambient.ToArgb().ToString("X8").ToLower() + "}");
            wx.FileArray.Add("\t\t\t{enemy_diffuse 0x" + hh_enemy_diffuse.ToArgb().ToString("X8").ToLower() + "}");
            wx.FileArray.Add("\t\t}");
            wx.FileArray.Add("\t\t{vehicles_light");
            wx.FileArray.Add("\t\t\t{user_ambient 0x" + ha_ambient.ToArgb().ToString("X8").ToLower() + "}");
            wx.FileArray.Add("\t\t\t{user_diffuse 0x" + ha_diffuse.ToArgb().ToString("X8").ToLower() + "}");
            wx.FileArray.Add("\t\t\t{ally_ambient 0x" + ha_ally_ambient.ToArgb().ToString("X8").ToLower() + "}");
            wx.FileArray.Add("\t\t\t{ally_diffuse 0x" + ha_ally_diffuse.ToArgb().ToString("X8").ToLower() + "}");
            wx.FileArray.Add("\t\t\t{enemy_ambient 0x" + ha_enemy_ambient.ToArgb().ToString("X8").ToLower() + "}");
            wx.FileArray.Add("\t\t\t{enemy_diffuse 0x" + ha_enemy_diffuse.ToArgb().ToString("X8").ToLower() + "}");
            wx.FileArray.Add("\t\t}");
            wx.FileArray.Add("\t}");

            // always add shadow settings
            wx.FileArray.Add("\t{shadow");
            wx.FileArray.Add("\t\t{alpha 0.75}");
            wx.FileArray.Add("\t\t{color 0x" + specular.ToArgb().ToString("X8").ToLower() + "}");
            wx.FileArray.Add("\t}");

            // always add wind settings
            wx.FileArray.Add("\t{wind");
            wx.FileArray.Add("\t\t{speed 2 4 0}");
            wx.FileArray.Add("\t\t{amplitude 8}");
            wx.FileArray.Add("\t}");


            // always add haze
            wx.FileArray.Add("\t{haze");
            wx.FileArray.Add("\t\t{enable}");
            wx.FileArray.Add("\t\t{color 0x" + haze.ToArgb().ToString("X8").ToLower() + "}");

            // The second draw adds up to the room left below 4000, so end stays at most 3999 and
            // leans toward high values.
            int end = Campaign.random.Next(4000);
            end += Campaign.random.Next(4000 - end);
            // Next(0) returns 0, so start is at least 501, and at most the first end plus 500,
            // which keeps start below the final end.
            int start = Campaign.random.Next(end) + 501;
            // Example: end 1000 plus 2000 is 3000, start lands in 501..3500, and end is written as
            // 4001; end always falls in 1001..5000.
            end += 1001;
            wx.FileArray.Add("\t\t{start " + start.ToString() + "}");
            wx.FileArray.Add("\t\t{end " + end.ToString() + "}");
            wx.FileArray.Add("\t}");

            // add sky type
            wx.FileArray.Add("\t{sky");
            wx.FileArray.Add("\t\t{enable}");
            wx.FileArray.Add("\t\t{texture \"/texture/common/environment/sky_v4\"}");
            wx.FileArray.Add("\t\t{size 1 1}");
            // Only the globalEnvironment texture varies, using the name picked for the time of
            // day.
            wx.FileArray.Add("\t\t{globalEnvironment \"/texture/common/environment/" + skyimage + "\"}");
            wx.FileArray.Add("\t}");

            // enable cloudsonwater
            wx.FileArray.Add("\t{cloudsonwater");
            wx.FileArray.Add("\t\t{enable}");
            wx.FileArray.Add("\t}");

            // handle weather
            List<string> wxlookup = new List<string>();
            // The snow draw's value indexes this list directly, so s of 0, 1 or 2 picks blizzard,
            // snow or snow_flakes, each one chance in ten.
            wxlookup.Add("blizzard");   //winter
            wxlookup.Add("snow");       //winter
            wxlookup.Add("snow_flakes");//winter

            string fx = string.Empty;
            bool thunder = false;
            string videos = string.Empty;

            // start with a bare sky
            Campaign.random.Next(6);
            int rain = 0;

            // set rain or snow
            if (map.Season == 1 && !map.inRegion(3))
            {
                int s = Campaign.random.Next(10);
                if (s < 3)
                {
                    // choose from wxlookup
                    fx = wxlookup[s];

                    // add winter sound loop
                    s = Campaign.random.Next(10);
                    if (s < 6)
                        soundloop = "world/winter/0" + s.ToString(); //winter amb sounds

                    // add snow or clear snow settings
                    rain = Campaign.random.Next(100) + 1;
                }
            }
            else if (map.inRegion(3))
            {
                List<string> winds = new List<string>();
                winds.Add("desert_sandy_wind01");
                winds.Add("desert_sandy_wind02");
                winds.Add("desert_wind01");
                winds.Add("desert_wind02");
                winds.Add("desert_wind03");
                winds.Add("desert_wind04");
                winds.Add("desert_wind05");
                winds.Add("desert_wind06");
                winds.Add("gutsy_desert_wind01");

                soundloop = string.Empty;

                int s = Campaign.random.Next(10);
                // s of 0 gives the sand video and s of 1 the dust video, each one chance in ten,
                // and either draws one of the nine wind sounds.
                if (s < 2)
                {
                    //0 = rarely have sand storms
                    videos = "/video/environment/dust.avi";
                    if (s == 0)
                    {
                        //1 = very rarely are there sandstorms
                        videos = "/video/environment/sand.avi";
                    }

                    // Next(9) matches the nine entries of winds, so every name can be chosen and
                    // none is out of range.
                    s = Campaign.random.Next(9);
                    soundloop = "world/desert/" + winds[s];
                }
            }
            else
            {
               // Elsewhere rain comes two times in ten, using rain_night at night, a rain sound
               // 00..04 in place of the night sound, and thunder four times in ten.
               int chance = Campaign.random.Next(10);

               // set rain
               if (chance < 2)
               {
                   // choose "rain" or "rain_night"
                   if (isNight)
                   {
                       fx = "rain_night";
                   }
                   else
                   {
                       fx = "rain";
                   }

                   // add wind/fog sound loop
                   int s = Campaign.random.Next(5);
                   soundloop = "world/rain/0" + s.ToString();

                   // is thunderstorm?
                   int t = Campaign.random.Next(10);
                   if (t < 4)
                       thunder = true;

                   // add rain or clear rain settings
                   rain = Campaign.random.Next(100) + 1;
               }
            }

            // The weather block is written whenever density, effect or sound is set, so a dry
            // night with ambient sound still gets a block holding only the sound.
            if (rain > 0 || fx != string.Empty || soundloop != string.Empty)
            {
                wx.FileArray.Add("\t{weather");
                wx.FileArray.Add("\t\t{enable}");

                // add rain or snow
                if (rain > 0)
                {
                    wx.FileArray.Add("\t\t{density " + rain.ToString() + "}"); // 0 - 999
                }

                // add FX type
                if (fx != string.Empty)
                    wx.FileArray.Add("\t\t{fx \"" + fx + "\"}");

                // add sound type
                if (soundloop != string.Empty)
                    wx.FileArray.Add("\t\t{sound \"" + soundloop + "\"}");

                wx.FileArray.Add("\t}");
            }
            if (thunder)
            {
                // Thunder picks one of six sounds, world/thunder/00 to 05, with fixed interval and
                // color.
                int t = Campaign.random.Next(6);
                string thunderloop = "world/thunder/0" + t.ToString();
                wx.FileArray.Add("\t{thunder");
                wx.FileArray.Add("\t\t{enable}");
                wx.FileArray.Add("\t\t{interval 25 15}");
                wx.FileArray.Add("\t\t{color 0xff686c73}");
                wx.FileArray.Add("\t\t{sound \"" + thunderloop + "\"}");
                wx.FileArray.Add("\t}");
            }
            

            // Only region 3 sets a video, so the overlay block appears only for dust or sand.
            if (videos != string.Empty)
            {
                wx.FileArray.Add("\t{video_overlay");
                wx.FileArray.Add("\t\t{on}");
                wx.FileArray.Add("\t\t{file \"" + videos + "\"}");
                wx.FileArray.Add("\t\t{color 0xff2f2923}");
                wx.FileArray.Add("\t}");
            }


            // close out the file
            wx.FileArray.Add("}");
            // Writes the gathered lines to the path built above; the caller gets the set name, not
            // the file path.
            wx.WriteFile();

            return set;
        }
    }
}
