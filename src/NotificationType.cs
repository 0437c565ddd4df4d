/*
 * Notification kinds with explicit values from 0 to 14, where NONE is 0. Because the numbers are
 * fixed, reordering entries does not change any kind's value.
 */
using UnityEngine;

public enum NotificationType {
    NONE = 0,
    SELECTION_COMPLETE = 1,
    EGG_COMPLETE = 2,
    HABITAT_FULL = 3,
    BUILDING_COMPLETE = 4,
    REFERAL_MESSAGE = 5,
    NONDISCONNECTABLE_REFERAL_MESSAGE = 6,
    GIFT_RECEIVED = 7,
    NEWS_RECEIVED = 8,
    ISLAND_ARRIVED = 9,
    DailyRewardReady = 10,
    DailyRewardGoingDissapear = 11,    
    FreeEnergyReady = 12,
    FreeRealReady = 13,
    StarterPackRunningOut = 14
}
