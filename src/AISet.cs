/*
 * Gives an AI racer a random display name and turns on one of four assigned objects at random.
 * Awake picks botName from the fixed name table. Unity runs every Awake in the scene before any
 * Start, so other scripts that read botName in their own Start see the chosen value. Start then
 * passes a random index to Set, which is public and can also be called directly.
 */
using UnityEngine;

public class AISet : MonoBehaviour {

    /// <summary>
    /// These are the four objects Set can activate, indexed 0 to 3. Set never deactivates any of
    /// them, so an object already active in the scene stays active beside the chosen one.
    /// </summary>
    public GameObject set1;
    public GameObject set2;
    public GameObject set3;
    public GameObject set4;
    /// <summary>
    /// This is public so other components can read it. Awake overwrites it, so a value typed in the
    /// Inspector is replaced.
    /// </summary>
    public string botName;
    /// <summary>
    /// The pool holds 313 entries, Racer1 through Racer313. Each bot draws on its own, so two bots
    /// can end up with the same name.
    /// </summary>
    string[] nameBot = new string[] {"Racer1", "Racer2", "Racer3", "Racer4", "Racer5", "Racer6", "Racer7", "Racer8", "Racer9", "Racer10", "Racer11", "Racer12", "Racer13", "Racer14", "Racer15",
    "Racer16", "Racer17", "Racer18", "Racer19", "Racer20", "Racer21", "Racer22", "Racer23", "Racer24", "Racer25", "Racer26", "Racer27", "Racer28", "Racer29", "Racer30",
    "Racer31", "Racer32", "Racer33", "Racer34", "Racer35", "Racer36", "Racer37", "Racer38", "Racer39", "Racer40", "Racer41", "Racer42", "Racer43", "Racer44", "Racer45",
    "Racer46", "Racer47", "Racer48", "Racer49", "Racer50", "Racer51", "Racer52", "Racer53", "Racer54", "Racer55", "Racer56", "Racer57", "Racer58", "Racer59", "Racer60",
    "Racer61", "Racer62", "Racer63", "Racer64", "Racer65", "Racer66", "Racer67", "Racer68", "Racer69", "Racer70", "Racer71", "Racer72", "Racer73", "Racer74", "Racer75",
    "Racer76", "Racer77", "Racer78", "Racer79", "Racer80", "Racer81", "Racer82", "Racer83", "Racer84", "Racer85", "Racer86", "Racer87", "Racer88", "Racer89", "Racer90",
    "Racer91", "Racer92", "Racer93", "Racer94", "Racer95", "Racer96", "Racer97", "Racer98", "Racer99", "Racer100", "Racer101", "Racer102", "Racer103", "Racer104", "Racer105",
    "Racer106", "Racer107", "Racer108", "Racer109", "Racer110", "Racer111", "Racer112", "Racer113", "Racer114", "Racer115", "Racer116", "Racer117", "Racer118", "Racer119", "Racer120",
    "Racer121", "Racer122", "Racer123", "Racer124", "Racer125", "Racer126", "Racer127", "Racer128", "Racer129", "Racer130", "Racer131", "Racer132", "Racer133", "Racer134", "Racer135",
    "Racer136", "Racer137", "Racer138", "Racer139", "Racer140", "Racer141", "Racer142", "Racer143", "Racer144", "Racer145", "Racer146", "Racer147", "Racer148", "Racer149", "Racer150",
    "Racer151", "Racer152", "Racer153", "Racer154", "Racer155", "Racer156", "Racer157", "Racer158", "Racer159", "Racer160", "Racer161", "Racer162", "Racer163", "Racer164", "Racer165",
    "Racer166", "Racer167", "Racer168", "Racer169", "Racer170", "Racer171", "Racer172", "Racer173", "Racer174", "Racer175", "Racer176", "Racer177", "Racer178", "Racer179", "Racer180",
    "Racer181", "Racer182", "Racer183", "Racer184", "Racer185", "Racer186", "Racer187", "Racer188", "Racer189", "Racer190", "Racer191", "Racer192", "Racer193", "Racer194", "Racer195",
    "Racer196", "Racer197", "Racer198", "Racer199", "Racer200", "Racer201", "Racer202", "Racer203", "Racer204", "Racer205", "Racer206", "Racer207", "Racer208", "Racer209", "Racer210",
    "Racer211", "Racer212", "Racer213", "Racer214", "Racer215", "Racer216", "Racer217", "Racer218", "Racer219", "Racer220", "Racer221", "Racer222", "Racer223", "Racer224", "Racer225",
    "Racer226", "Racer227", "Racer228", "Racer229", "Racer230", "Racer231", "Racer232", "Racer233", "Racer234", "Racer235", "Racer236", "Racer237", "Racer238", "Racer239", "Racer240",
    "Racer241", "Racer242", "Racer243", "Racer244", "Racer245", "Racer246", "Racer247", "Racer248", "Racer249", "Racer250", "Racer251", "Racer252", "Racer253", "Racer254", "Racer255",
    "Racer256", "Racer257", "Racer258", "Racer259", "Racer260", "Racer261", "Racer262", "Racer263", "Racer264", "Racer265", "Racer266", "Racer267", "Racer268", "Racer269", "Racer270",
    "Racer271", "Racer272", "Racer273", "Racer274", "Racer275", "Racer276", "Racer277", "Racer278", "Racer279", "Racer280", "Racer281", "Racer282", "Racer283", "Racer284", "Racer285",
    "Racer286", "Racer287", "Racer288", "Racer289", "Racer290", "Racer291", "Racer292", "Racer293", "Racer294", "Racer295", "Racer296", "Racer297", "Racer298", "Racer299", "Racer300",
    "Racer301", "Racer302", "Racer303", "Racer304", "Racer305", "Racer306", "Racer307", "Racer308", "Racer309", "Racer310", "Racer311", "Racer312", "Racer313"};

    
	// Use this for initialization
	void Awake () {
        // Integer Random.Range excludes its upper bound, so the index runs from 0 to
        // nameBot.Length - 1, here 0 to 312, and every entry can be drawn.
        botName = nameBot[Random.Range(0, nameBot.Length)];
	}

    void Start()
    {
        // The upper bound is exclusive, so this draws 0 to 3: any of the four looks.
        Set(Random.Range(0, 4));
    }

	/// <summary>
	/// Activates the object that matches the index: 0 gives set1 and 3 gives set4. Any other value,
	/// such as 4 or -1, matches no case and changes nothing. Earlier activations are not undone, so
	/// calling Set twice with different values leaves two objects active.
	/// </summary>
	public void Set (int set) {
		switch(set)
        {
            case 0:
                set1.SetActive(true);
                    break;
                    case 1:
                    set2.SetActive(true);
                    break;
                    case 2:
                    set3.SetActive(true);
                    break;
                    case 3:
                    set4.SetActive(true);
                    break;
        }
	}
}
