/// <summary>
/// PlayerPrefs keys shared by the menu and the race.
/// </summary>
public class GameSettings
{
	/// <summary>
	/// GameManager sets this to 1 when the player finishes. The menu tests expect it back at 0 once
	/// home has opened on a result panel.
	/// </summary>
	public const string IS_FINAL = "IS_FINAL";
	public const string SOUND = "SOUND";
	public const string SELECTED_VEHICLE = "SELECTED_VEHICLE";
	public const string SELECTED_PERS = "SELECTED_PERS";
	public const string CIRCUIT_SELECTED = "CIRCUIT_SELECTED";
	public const string CIRCUIT2_AVAILABLE = "CIRCUIT2_AVAILABLE";
	public const string CIRCUIT3_AVAILABLE = "CIRCUIT3_AVAILABLE";
	/// <summary>
	/// Records are whole seconds. A value of 0 means no record yet, and GameManager replaces it
	/// with any time.
	/// </summary>
	public const string CIRCUIT1_RECORD = "CIRCUIT1_RECORD";
	public const string CIRCUIT2_RECORD = "CIRCUIT2_RECORD";
	public const string CIRCUIT3_RECORD = "CIRCUIT3_RECORD";
	public const string LAST_CIRCUIT = "LAST_CIRCUIT";
	public const string LAST_CIRCUIT_POSITION = "LAST_CIRCUIT_POSITION";
	public const string LAST_CIRCUIT_TIME = "LAST_CIRCUIT_TIME";
}
