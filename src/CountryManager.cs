/*
 * Keeps one persistent instance that holds a table from two-letter country codes to three-digit
 * codes and tries to find the device's country. Init fills the table at once, then starts a
 * coroutine that takes one location fix, sends the coordinates to a reverse-geocoding web service
 * and reads the country's short name from the first XML result. The code it finds is written to a
 * shared field on StaticManager, which other screens read to pick a flag. The table is ready as
 * soon as Awake returns, but the device code arrives later or not at all, since every failing step
 * just ends the coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class CountryManager : MonoBehaviour {
    /// <summary>
    /// Keys are uppercase two-letter codes and values are zero-padded three-character strings; the
    /// table is filled once in Init and only read afterwards.
    /// </summary>
    private Dictionary<string, string> countries;
    public static CountryManager Instance;

    private void Awake() {
		if (Instance == null) {
			Instance = this;
			Init ();
		} else if (Instance != this) {
			Destroy (gameObject);
		}

		DontDestroyOnLoad (gameObject);
	}

    public Dictionary<string, string> Countries {
        get {
            return countries;
        }
    }

	private void Init() {
		countries = new Dictionary<string, string>();
        
        // Fills the table before the lookup starts, so the table is usable even if the lookup
        // never finishes.
        InitCountry();
        CheckDeviceCountry();
	}

    private void CheckDeviceCountry() {
        StartCoroutine(GetGeographicalCoordinatesCoroutine());
    }

    IEnumerator GetGeographicalCoordinatesCoroutine() {
        // With location turned off by the user, nothing is written and the shared country code
        // keeps its prior value.
        if (!Input.location.isEnabledByUser) {
            yield break;
        }

        // Asks for about one metre of accuracy with updates every 0.1 metres; only one fix is read
        // below.
        Input.location.Start(1.0f, 0.1f);
        // Wait until service initializes
        int maximumWait = 60;
        // Polls once per second, so the wait is capped at about 60 seconds while the service is
        // still starting.
        while (Input.location.status == LocationServiceStatus.Initializing && maximumWait > 0) {
            yield return new WaitForSeconds(1);
            maximumWait--;
        }

        // Service didn't initialize in 60 seconds
        if (maximumWait < 1 || Input.location.status == LocationServiceStatus.Failed) {
            // Stops the service before giving up, so it does not keep running after a failed
            // start.
            Input.location.Stop();
            yield break;
        }

        // Access granted and location value could be retrieved
        float latitude = Input.location.lastData.latitude;
        float longitude = Input.location.lastData.longitude;

        // One fix is enough, so the service stops right after the coordinates are read.
        Input.location.Stop();

        WWW www = new WWW("https://maps.googleapis.com/maps/api/geocode/xml?latlng=" + latitude + "," + longitude + "&sensor=true");
        // Yielding the request suspends the coroutine until the download finishes.
        yield return www;

        // A network error ends the coroutine without touching the shared country code.
        if (www.error != null) {
            yield break;
        }

        XmlDocument reverseGeocodeResult = new XmlDocument();
        // With no resolver, parsing does not fetch external resources such as DTDs named in the
        // response.
        reverseGeocodeResult.XmlResolver = null;
        reverseGeocodeResult.LoadXml(www.text);
        // Reads the text of the first status element; any value other than OK ends the lookup.
        if (reverseGeocodeResult.GetElementsByTagName("status").Item(0).ChildNodes.Item(0).Value != "OK") {
            yield break;
        }

        string countryCode = null;
        bool countryFound = false;
        // Only the first result is scanned, in document order.
        foreach (XmlNode node in reverseGeocodeResult.GetElementsByTagName("result").Item(0).ChildNodes) {
            if (node.Name == "address_component") {
                foreach (XmlNode addresspart in node.ChildNodes) {
                    if (addresspart.Name == "short_name") {
                        // Each component's short name overwrites the last one, so the value kept
                        // is the one from the component where the loop stops.
                        countryCode = addresspart.FirstChild.Value;
                    }

                    if (addresspart.Name == "type" && addresspart.FirstChild.Value == "country") {
                        countryFound = true;
                    }
                }

                // Stops right after the component typed country, e.g. components with short names
                // SF, CA, US where only US has type country leave US. If no component has that
                // type, the last component's short name is kept.
                if (countryFound) {
                    break;
                }
            }
        }

        Debug.Log(countryCode);
        // Publishes the code, possibly null, to the shared field that the leaderboard screen reads
        // in Start for its flag.
        StaticManager.Instance.countryCode = countryCode;
    }

    /// <summary>
    /// Null input returns null. Other codes are lowercased to match the texture names, e.g. US
    /// loads flags-mini/us.
    /// </summary>
    public Texture2D GetCountryMiniFlagByIsoCode(string isoCode) {
        if (isoCode != null) {
            isoCode = isoCode.ToLower();
            Texture2D tex = Resources.Load<Texture2D>("Textures/Country/flags-mini/" + isoCode);
            if (tex == null) {
                // An unknown code falls back to the texture named my in the same folder instead of
                // returning null.
                tex = Resources.Load<Texture2D>("Textures/Country/flags-mini/my");
            }
            return tex;
        } else {
            return null;
        }
    }

    private void InitCountry() {
        // Clearing first lets the method run again without Add throwing on keys already present.
        countries.Clear();

        // Dictionary.Add throws on a repeated key, so each code may appear once; the 247 entries
        // run alphabetically by key.
        countries.Add("AD", "020");
        countries.Add("AE", "784");
        countries.Add("AF", "004");
        countries.Add("AG", "028");
        countries.Add("AI", "660");
        countries.Add("AL", "008");
        countries.Add("AM", "051");
        // Values are kept as three-character strings with leading zeros, which matches the
        // three-digit suffix the leaderboard cuts from each score before looking it up here.
        countries.Add("AN", "530");
        countries.Add("AO", "024");
        countries.Add("AQ", "010");
        countries.Add("AR", "032");
        countries.Add("AS", "016");
        countries.Add("AT", "040");
        countries.Add("AU", "036");
        countries.Add("AW", "533");
        countries.Add("AX", "248");
        countries.Add("AZ", "031");
        countries.Add("BA", "070");
        countries.Add("BB", "052");
        countries.Add("BD", "050");
        countries.Add("BE", "056");
        countries.Add("BF", "854");
        countries.Add("BG", "100");
        countries.Add("BH", "048");
        countries.Add("BI", "108");
        countries.Add("BJ", "204");
        countries.Add("BL", "652");
        countries.Add("BM", "060");
        countries.Add("BN", "096");
        countries.Add("BO", "068");
        countries.Add("BR", "076");
        countries.Add("BS", "044");
        countries.Add("BT", "064");
        countries.Add("BV", "074");
        countries.Add("BW", "072");
        countries.Add("BY", "112");
        countries.Add("BZ", "084");
        countries.Add("CA", "124");
        countries.Add("CC", "166");
        countries.Add("CD", "180");
        countries.Add("CF", "140");
        countries.Add("CG", "178");
        countries.Add("CH", "756");
        countries.Add("CI", "384");
        countries.Add("CK", "184");
        countries.Add("CL", "152");
        countries.Add("CM", "120");
        countries.Add("CN", "156");
        countries.Add("CO", "170");
        countries.Add("CR", "188");
        countries.Add("CU", "192");
        countries.Add("CV", "132");
        countries.Add("CX", "162");
        countries.Add("CY", "196");
        countries.Add("CZ", "203");
        countries.Add("DE", "276");
        countries.Add("DJ", "262");
        countries.Add("DK", "208");
        countries.Add("DM", "212");
        countries.Add("DO", "214");
        countries.Add("DZ", "012");
        countries.Add("EC", "218");
        countries.Add("EE", "233");
        countries.Add("EG", "818");
        countries.Add("EH", "732");
        countries.Add("ER", "232");
        countries.Add("ES", "724");
        countries.Add("ET", "231");
        countries.Add("FI", "246");
        countries.Add("FJ", "242");
        countries.Add("FK", "238");
        countries.Add("FM", "583");
        countries.Add("FO", "234");
        countries.Add("FR", "250");
        countries.Add("GA", "266");
        countries.Add("GB", "826");
        countries.Add("GD", "308");
        countries.Add("GE", "268");
        countries.Add("GF", "254");
        countries.Add("GG", "831");
        countries.Add("GH", "288");
        countries.Add("GI", "292");
        countries.Add("GL", "304");
        countries.Add("GM", "270");
        countries.Add("GN", "324");
        countries.Add("GP", "312");
        countries.Add("GQ", "226");
        countries.Add("GR", "300");
        countries.Add("GS", "239");
        countries.Add("GT", "320");
        countries.Add("GU", "316");
        countries.Add("GW", "624");
        countries.Add("GY", "328");
        countries.Add("HK", "344");
        countries.Add("HM", "334");
        countries.Add("HN", "340");
        countries.Add("HR", "191");
        countries.Add("HT", "332");
        countries.Add("HU", "348");
        countries.Add("ID", "360");
        countries.Add("IE", "372");
        countries.Add("IL", "376");
        countries.Add("IM", "833");
        countries.Add("IN", "356");
        countries.Add("IO", "086");
        countries.Add("IQ", "368");
        countries.Add("IR", "364");
        countries.Add("IS", "352");
        countries.Add("IT", "380");
        countries.Add("JE", "832");
        countries.Add("JM", "388");
        countries.Add("JO", "400");
        countries.Add("JP", "392");
        countries.Add("KE", "404");
        countries.Add("KG", "417");
        countries.Add("KH", "116");
        countries.Add("KI", "296");
        countries.Add("KM", "174");
        countries.Add("KN", "659");
        countries.Add("KP", "408");
        countries.Add("KR", "410");
        countries.Add("KW", "414");
        countries.Add("KY", "136");
        countries.Add("KZ", "398");
        countries.Add("LA", "418");
        countries.Add("LB", "422");
        countries.Add("LC", "662");
        countries.Add("LI", "438");
        countries.Add("LK", "144");
        countries.Add("LR", "430");
        countries.Add("LS", "426");
        countries.Add("LT", "440");
        countries.Add("LU", "442");
        countries.Add("LV", "428");
        countries.Add("LY", "434");
        countries.Add("MA", "504");
        countries.Add("MC", "492");
        countries.Add("MD", "498");
        countries.Add("ME", "499");
        countries.Add("MF", "663");
        countries.Add("MG", "450");
        countries.Add("MH", "584");
        countries.Add("MK", "807");
        countries.Add("ML", "466");
        countries.Add("MM", "104");
        countries.Add("MN", "496");
        countries.Add("MO", "446");
        countries.Add("MP", "580");
        countries.Add("MQ", "474");
        countries.Add("MR", "478");
        countries.Add("MS", "500");
        countries.Add("MT", "470");
        countries.Add("MU", "480");
        countries.Add("MV", "462");
        countries.Add("MW", "454");
        countries.Add("MX", "484");
        // The lowercase form of this key is the name of the fallback flag texture used by
        // GetCountryMiniFlagByIsoCode.
        countries.Add("MY", "458");
        countries.Add("MZ", "508");
        countries.Add("NA", "516");
        countries.Add("NC", "540");
        countries.Add("NE", "562");
        countries.Add("NF", "574");
        countries.Add("NG", "566");
        countries.Add("NI", "558");
        countries.Add("NL", "528");
        countries.Add("NO", "578");
        countries.Add("NP", "524");
        countries.Add("NR", "520");
        countries.Add("NU", "570");
        countries.Add("NZ", "554");
        countries.Add("OM", "512");
        countries.Add("PA", "591");
        countries.Add("PE", "604");
        countries.Add("PF", "258");
        countries.Add("PG", "598");
        countries.Add("PH", "608");
        countries.Add("PK", "586");
        countries.Add("PL", "616");
        countries.Add("PM", "666");
        countries.Add("PN", "612");
        countries.Add("PR", "630");
        countries.Add("PS", "275");
        countries.Add("PT", "620");
        countries.Add("PW", "585");
        countries.Add("PY", "600");
        countries.Add("QA", "634");
        countries.Add("RE", "638");
        countries.Add("RO", "642");
        countries.Add("RS", "688");
        countries.Add("RU", "643");
        countries.Add("RW", "646");
        countries.Add("SA", "682");
        countries.Add("SB", "090");
        countries.Add("SC", "690");
        countries.Add("SD", "736");
        countries.Add("SE", "752");
        countries.Add("SG", "702");
        countries.Add("SH", "654");
        countries.Add("SI", "705");
        countries.Add("SJ", "744");
        countries.Add("SK", "703");
        countries.Add("SL", "694");
        countries.Add("SM", "674");
        countries.Add("SN", "686");
        countries.Add("SO", "706");
        countries.Add("SR", "740");
        countries.Add("SS", "728");
        countries.Add("ST", "678");
        countries.Add("SV", "222");
        countries.Add("SY", "760");
        countries.Add("SZ", "748");
        countries.Add("TC", "796");
        countries.Add("TD", "148");
        countries.Add("TF", "260");
        countries.Add("TG", "768");
        countries.Add("TH", "764");
        countries.Add("TJ", "762");
        countries.Add("TK", "772");
        countries.Add("TL", "626");
        countries.Add("TM", "795");
        countries.Add("TN", "788");
        countries.Add("TO", "776");
        countries.Add("TR", "792");
        countries.Add("TT", "780");
        countries.Add("TV", "798");
        countries.Add("TW", "158");
        countries.Add("TZ", "834");
        countries.Add("UA", "804");
        countries.Add("UG", "800");
        countries.Add("UM", "581");
        // Lookups by key are case-sensitive, so callers must pass uppercase codes, as the
        // geocoding short names are.
        countries.Add("US", "840");
        countries.Add("UY", "858");
        countries.Add("UZ", "860");
        countries.Add("VA", "336");
        countries.Add("VC", "670");
        countries.Add("VE", "862");
        countries.Add("VG", "092");
        countries.Add("VI", "850");
        countries.Add("VN", "704");
        countries.Add("VU", "548");
        countries.Add("WF", "876");
        countries.Add("WS", "882");
        countries.Add("YE", "887");
        countries.Add("YT", "175");
        countries.Add("ZA", "710");
        countries.Add("ZM", "894");
        // Last entry; anything added later must keep its key unique or Init throws during Awake.
        countries.Add("ZW", "716");
    }
}
