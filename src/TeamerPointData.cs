/*
 * Holds a UserGuid string. Its Start and Update do nothing.
 */
using UnityEngine;
    
public class TeamerPointData : ComponentBase
{
    public string UserGuid { get; set; }
    
	void Start ()
    {}
    
	public override void Update ()
    {
	}
}
