/*
 * Holds one charger's fields, first taken from a ChargerModel and later overwritten by Refresh
 * from the result of EoRestController.getCharger. Both status methods read only StatID, so each
 * reflects the latest successful refresh. getStatusCode and getStatus agree case by case: 200, 201
 * and 202 map to codes 1 to 3 and matching text, and every other value maps to 0 and "Offline".
 */
using System;
using System.Threading.Tasks;

namespace elbeNia
{
    public class EoCharger
    {
        /// <summary>
        /// Set only by Refresh; true only after its latest call copied a non-null result.
        /// </summary>
        private bool refreshed = false;

        public int UID { get; set; }
        public string ULoc {get; set;}
        public string MaxA { get; set; }
        public string SerialNo { get; set; }
        public int StatID { get; set; }

        /// <summary>
        /// Int32.Parse throws if the model's UID or StatID is not an integer string.
        /// </summary>
        public EoCharger(ChargerModel model)
        {
            UID = Int32.Parse(model.UID);
            ULoc = model.ULoc;
            MaxA = model.MaxA;
            SerialNo = model.SerialNo;
            StatID = Int32.Parse(model.StatID);
        }

        public async Task<bool> Refresh()
        {
            // Reset first so that a null result returns false instead of an earlier call's value.
            refreshed = false;
            await EoRestController.getCharger(UID).ContinueWith(t =>
            {
                EoCharger result = t.Result;
                if (result != null)
                {
                    // UID is left unchanged, since it is the key the lookup used.
                    this.ULoc = result.ULoc;
                    this.MaxA = result.MaxA;
                    this.SerialNo = result.SerialNo;
                    this.StatID = result.StatID;
                    refreshed = true;
                }
            });
            return refreshed;
        }

        /// <summary>
        /// For example, StatID 201 returns 2, while an unlisted StatID such as 150 falls to the
        /// default and returns 0.
        /// </summary>
        public int getStatusCode()
        {
            switch (StatID)
            {
                case 10: // OFFLINE
                    return 0;
                case 90: // OFFLINE
                    return 0;
                case 110: // OFFLINE
                    return 0;
                case 120: // OFFLINE
                    return 0;
                case 200: // available
                    return 1;
                case 201: // ready to charge
                    return 2;
                case 202: // charging
                    return 3;
                case 220: // OFFLINE
                    return 0;
                default:
                    return 0;  // OFFLINE
            }
        }

        public string getStatus()
        {
            string statValue = "Offline";
            switch (StatID)
            {
                case 10: // OFFLINE
                    statValue = "Offline";
                    break;
                case 90: // OFFLINE
                    statValue = "Offline";
                    break;
                case 110: // OFFLINE
                    statValue = "Offline";
                    break;
                case 120: // OFFLINE
                    statValue = "Offline";
                    break;
                case 200: // AVAILABLE
                    statValue = "Available\r\n(No EV)";
                    break;
                case 201: // READY TO CHARGE
                    statValue = "Ready to Charge";
                    break;
                case 202: // IN USE
                    statValue = "In Use";
                    break;
                case 220: // OFFLINE
                    statValue = "Offline";
                    break;
                default:
                    statValue = "Offline";  // OFFLINE
                    break;
            }

            // The chosen English text, including the line break in the 200 case, is passed to
            // T.translate.
            return T.translate(statValue);
        }

    }

}
