/// <summary>
/// Subclasses reach the owning guild tab UI through m_parentPanel after SetParent.
/// </summary>
public class GuildTabTypeBase : ComponentBase
{
	protected GuildChooseTabUI m_parentPanel;
	public void SetParent(GuildChooseTabUI parentPanel)
	{
		m_parentPanel = parentPanel;
	}
}
