/*
 * Builds one analysis entry from the strengthen rows whose UseLogic is 8, and reports progress and
 * combat power from the player's pet data. The constructor filters and sorts those rows once.
 * GetCurRate walks the sorted list against the pet's Step to choose CurStrengthenBaseData and set
 * IsFull, then formats that row's text with a label from GetStepName. GetCombatPower reads stats
 * from the same Tab_PetBase row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shark;

public class AnalyzeLogicZuoJi : AnalyzeLogic {
    public AnalyzeLogicZuoJi() {

        // In this class only GetCurRate changes IsFull, and it only ever sets it to true.
        IsFull = false;
        DataList = new List<Tab_StrengthenBase>();

        foreach(var v in DataInstance<Tab_StrengthenBase>.Instance.GetData()) {
            var tab = v.Value as Tab_StrengthenBase;

            if(tab.UseLogic == 8) {
                this.DataList.Add(tab);
            }
        }

        // With no matching rows, Name and Icon are not set here.
        if (this.DataList.Count > 0) {

            AnalyzeSortCompare AnalyzeSortCompare = new AnalyzeSortCompare();
            this.DataList.Sort(AnalyzeSortCompare);
            this.Name = StrDictionary.GetClientDictionaryString("#{1669042}");
            this.Icon = this.DataList[0].Icon;
        }
    }

    public override string GetCurRate() {

        base.GetCurRate();

        // The pet row is looked up by the Level value of the pet data. When no row has that id,
        // the result is an empty string.
        var petId = GameManager.gameManager.PlayerDataPool.PetData.Level;
        var pet = DataInstance<Tab_PetBase>.Instance.GetDataById(petId);

        if(null == pet) {
            return string.Empty;
        }

        var step = 0;

        // The loop stops at the first row, in sorted order, whose GoalNum exceeds pet.Step, and
        // leaves that row in CurStrengthenBaseData; step counts the rows passed before it.
        // Example: with GoalNum 1, 3, 5 and Step 3, step ends at 2 with the GoalNum 5 row current.
        // With Step 5, step ends at 3, equal to Count.
        for (var i = 0; i < this.DataList.Count; i++) {

            this.CurStrengthenBaseData = DataList[i];
            if(DataList[i].GoalNum > pet.Step) {
                break;
            }

            step++;
        }

        string str = "[43596b]";
        // Every row was passed, so IsFull is set and the last row is the one described.
        if (step == this.DataList.Count) {

            this.IsFull = true;
            this.CurStrengthenBaseData = this.DataList[step - 1];
            str = StrDictionary.GetClientDictionaryString("#{" + this.CurStrengthenBaseData.StrDictID + "}", GetStepName(CurStrengthenBaseData.GoalNum));

        } else {
            str = StrDictionary.GetClientDictionaryString("#{" + this.CurStrengthenBaseData.StrDictID + "}", GetStepName(this.CurStrengthenBaseData.GoalNum));
        }

        return str;
    }

    public override int GetCombatPower() {

        base.GetCombatPower();

        float power = 0f;
        var petId = GameManager.gameManager.PlayerDataPool.PetData.Level;
        var pet = DataInstance<Tab_PetBase>.Instance.GetDataById(petId);

        if(null != pet) {
            // The float sum is truncated to int, and it stays 0 when no pet row is found.
            power += MyUtility.CalcCombatPowerByAdd(pet.HpMax, 0);
            power += MyUtility.CalcCombatPowerByAdd(pet.PMAttack, 30);
            power += MyUtility.CalcCombatPowerByAdd(pet.PMDefence, 31);
        }

        return (int)power;
    }

    public override bool IsDone() {

        return base.IsDone();
    }


    /// <summary>
    /// Values outside 0 through 15, including negatives, give an empty label.
    /// </summary>
    private string GetStepName(int nStep) {
        switch(nStep) {
            case (0):
            return StrDictionary.GetClientDictionaryString("#{1669043}");
            case (1):
            return StrDictionary.GetClientDictionaryString("#{1662013}");
            case (2):
            return StrDictionary.GetClientDictionaryString("#{1662014}");
            case (3):
            return StrDictionary.GetClientDictionaryString("#{1662015}");
            case (4):
            return StrDictionary.GetClientDictionaryString("#{1662016}");
            case (5):
            return StrDictionary.GetClientDictionaryString("#{1662017}");
            case (6):
            return StrDictionary.GetClientDictionaryString("#{1662018}");
            case (7):
            return StrDictionary.GetClientDictionaryString("#{1669044}");
            case (8):
            return StrDictionary.GetClientDictionaryString("#{1669045}");
            case (9):
            return StrDictionary.GetClientDictionaryString("#{1669046}");
            case (10):
            return StrDictionary.GetClientDictionaryString("#{1669047}");
            case (11):
            return StrDictionary.GetClientDictionaryString("#{1669048}");
            case (12):
            return StrDictionary.GetClientDictionaryString("#{1669049}");
            case (13):
            return StrDictionary.GetClientDictionaryString("#{1669050}");
            case (14):
            return StrDictionary.GetClientDictionaryString("#{1669051}");
            case (15):
            return StrDictionary.GetClientDictionaryString("#{1669052}");

        }
        return string.Empty;
    }
}
