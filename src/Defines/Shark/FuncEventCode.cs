namespace Shark
{
    public static class FuncEventCode
    {
        // The temp bag's function event: Obj_MainPlayer.Start queues 1 for its items, emptying it
        // clears 1 (Obj_MainPlayer.UpdateTmpBagRemainTime, UITmpBagCtrl.CheckCloseTmpBagUI).
        public const int NewItemItemGot = 1;
    }
}
