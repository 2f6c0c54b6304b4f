/*
 * Lists the results of a riding, wizard or flying check, contiguous from 0 to 21; every member is
 * named as a failure, and none names success.
 */
namespace Shark
{
    public enum ECSCheckResult
    {
        ECS_Failed_Laid_Yet = 0,
        ECS_Failed_Buff_Forbidden = 1,
        ECS_Failed_OnFly = 2,
        ECS_Failed_OnBoat = 3,
        /// <summary>
        /// The values 4 to 9 name which RideWizard form is already active.
        /// </summary>
        ECS_Failed_RideWizard_Silver_Already = 4,
        ECS_Failed_RideWizard_Gold_Already = 5,
        ECS_Failed_RideWizard_Diamond_Already = 6,
        ECS_Failed_RideWizard_NightmareMount_Already = 7,
        ECS_Failed_RideWizard_NightmareMountSkill_Already = 8,
        ECS_Failed_RideWizard_GambleMount_Already = 9,
        /// <summary>
        /// The values 10 to 15, plus 18 and 19, cover riding refusals.
        /// </summary>
        ECS_Failed_Ride_Already = 10,
        ECS_Failed_Ride_Action_Prohibition = 11,
        ECS_Failed_Ride_Back_Seat_Full = 12,
        ECS_Failed_Ride_Flag = 13,
        ECS_Failed_Ride_Low_Level = 14,
        ECS_Failed_Ride_Continous_Jump = 15,
        ECS_Failed_Wizard_Forbiden = 16,
        ECS_Failed_Wizard_NotOnGround = 17,
        ECS_Failed_Ride_NotOnGround = 18,
        ECS_Failed_Ride_IsSlip = 19,
        ECS_Failed_FaZhenJiHuo = 20,
        ECS_Failed_Wizard_Forbidden_Scene = 21,
    }
}
