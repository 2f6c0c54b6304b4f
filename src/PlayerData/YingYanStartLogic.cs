/// <summary>
/// Logic of the eagle-eye start window ("YingYanStartRoot"). The window shows only what its prefab
/// holds; nothing in the code opens or fills it.
/// </summary>
public class YingYanStartLogic : ComponentBase
{
}
