/*
 * Plain data holder pairing a card's id with the name of its texture.
 */
using UnityEngine;

public class CardUnit
{
    public int Id
    {
        get;
        set;
    }
    public string CardName
    {
        get;
        set;
    }
}
