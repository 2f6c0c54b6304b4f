public partial class SectionItem
{
	/// <summary>
	/// Plain public fields with no logic or checks in this declaration.
	/// </summary>
	public int index;
	public int scriptId;
	public int state;
	public int missionId;
	public string text;
	public int type;
	public int uiId;
	public int platformId;
}
