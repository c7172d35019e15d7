/*
 * Holds one charging site's details, parsed from the string fields of a SiteModel or SiteFullModel
 * into typed values, together with the chargers linked to it. A field whose text fails to parse
 * keeps its default, so numbers stay 0 unless a fallback is given. RefreshChargers fetches the
 * site's chargers by cpid through EoRestController and replaces the list with a status-sorted
 * copy.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
namespace elbeNia
{
    public class EoSite
    {
        public int cpid { get; set; }
        public string location { get; set; }
        public string town { get; set; }
        public string notes { get; set; }
        public int statID { get; set; }
        public double lat { get; set; }
        public double longi { get; set; }
        public string appPayOpts { get; set; }
        public int payR1 { get; set; }
        public int payR2 { get; set; }
        public int payR3 { get; set; }
        public int payR4 { get; set; }
        public int payR5 { get; set; }
        public int payKWH { get; set; }
        public int minPay { get; set; }
        public int tUnit { get; set; }
        public int tUnitMax { get; set; }
        public string curID { get; set; }
        public int stid { get; set; }
        public int hid { get; set; }
        public string host { get; set; }
        /// <summary>
        /// Left null by the parameterless constructor, while the other constructors start it empty;
        /// RefreshChargers assigns a new list rather than editing this one.
        /// </summary>
        public List<EoCharger> linkedChargers;

        public EoSite(){}

        /// <summary>
        /// Fills only the basic fields and the first two pay rates; payR3 to payR5, payKWH, minPay,
        /// tUnit, tUnitMax, curID, stid, hid and host keep their defaults.
        /// </summary>
        public EoSite(SiteModel model)
        {
            int x = 0;
            double t = 0;
            if (Int32.TryParse(model.cpid, out x))
                cpid = x;
            location = model.location;
            town = model.town;
            notes = model.notes;
            if (Int32.TryParse(model.statID, out x))
                statID = x;
            if (Double.TryParse(model.lat, out t))
            {
                lat = t;
            }
            if (Double.TryParse(model.longi, out t))
            {
                longi = t;
            }
            appPayOpts = model.appPayOpts;
            if (Int32.TryParse(model.payR1, out x))
                payR1 = x;
            if (Int32.TryParse(model.payR2, out x))
                payR2 = x;
            linkedChargers = new List<EoCharger>();
        }

        public EoSite(SiteFullModel model)
        {
            int x = 0;
            double t = 0;
            if (Int32.TryParse(model.cpid, out x))
                cpid = x;
            location = model.location;
            town = model.town;
            notes = model.notes;
            if (Int32.TryParse(model.statID, out x))
                statID = x;
            if (Double.TryParse(model.lat, out t))
            {
                lat = t;
            }
            if (Double.TryParse(model.longi, out t))
            {
                longi = t;
            }
            appPayOpts = model.appPayOpts;
            if (Int32.TryParse(model.payR1, out x))
                payR1 = x;
            if (Int32.TryParse(model.payR2, out x))
                payR2 = x;
            if (Int32.TryParse(model.payR3, out x))
                payR3 = x;
            if (Int32.TryParse(model.payR4, out x))
                payR4 = x;
            if (Int32.TryParse(model.payR5, out x))
                payR5 = x;
            if (Int32.TryParse(model.payKWH, out x))
                payKWH = x;
            linkedChargers = new List<EoCharger>();
            if (Int32.TryParse(model.minPay, out x))
                minPay = x;
            if (Int32.TryParse(model.tUnit, out x))
                tUnit = x;
            // A null or empty tUnitMax means 86400, while text that fails to parse leaves it at 0.
            if (model.tUnitMax != null && model.tUnitMax != string.Empty)
            {
                if (Int32.TryParse(model.tUnitMax, out x))
                    tUnitMax = x;
            }
            else
            {
                tUnitMax = 86400;
            }
            // Runs after parsing, so a missing, unparsable or literal zero tUnit all end up as
            // 900.
            if (tUnit == 0)
            {
                tUnit = 900;
            }
            curID = model.curID;
            // Any currency code that is not exactly three characters long, null included, becomes
            // GBP.
            if (curID == null || curID.Length != 3)
            {
                curID = "GBP";
            }
            if (Int32.TryParse(model.stid, out x))
                stid = x;
            if (Int32.TryParse(model.hid, out x))
                hid = x;
            host = model.host;
        }

        public void AddCharger(EoCharger newCharger)
        {
            linkedChargers.Add(newCharger);
        }

        public async Task<bool> RefreshChargers()
        {
            // The continuation runs once the fetch ends; t.Result rethrows inside an
            // AggregateException if the fetch faulted, and the returned bool tells whether a list
            // came back, with linkedChargers unchanged when it did not.
            return await EoRestController.getChargersInSite(cpid).ContinueWith<bool>(t =>
            {
                List<EoCharger> chargerList = t.Result;
                // OrderBy puts false before true and is stable, so known-status chargers with
                // codes 0, 3, 1, 2, 5 come out as 5, 2, 1, 3, 0, followed by any chargers whose
                // status is Unknown.
                if (chargerList != null)
                {
                    //Linq to Sort the Chargers - Put Unknown and the listed status codes at bottom of list
                    linkedChargers = chargerList.OrderBy(i => i.getStatus() == "Unknown")
                    .ThenBy(i => i.getStatusCode() == 0)
                    .ThenBy(i => i.getStatusCode() == 3)
                    .ThenBy(i => i.getStatusCode() == 1)
                    .ThenBy(i => i.getStatusCode() == 2).ToList();
                    return true;
                }
                else
                {
                    return false;
                }
            });
        }

        /// <summary>
        /// Reads the third character of appPayOpts, so that string must be non-null and at least
        /// three characters long; returns true only when that character is '0'.
        /// </summary>
        public bool Uncapped()
        {
            return appPayOpts[2] == '0';
        }
    }
}
