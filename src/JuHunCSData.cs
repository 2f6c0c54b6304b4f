/*
 * Plain holder of four public fields, reset by CleanUp in the constructor, with IsBattle starting
 * true.
 */
using UnityEngine;

public class JuHunCSData
{
	public int Stage;
	public bool IsBattle;
	public long Exp;
	public int MonNum;

	public JuHunCSData()
	{
		this.CleanUp();
	}

	private void CleanUp()
	{
		this.Stage = 0;
		this.IsBattle = true;
		this.Exp = 0;
		this.MonNum = 0;
	}
}
