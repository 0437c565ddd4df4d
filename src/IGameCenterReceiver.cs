/*
 * Social receiver that takes challenge-sent notices by player name and has a settable completion
 * callback.
 */
using System;
using Newtonsoft.Json;

public interface IGameCenterReceiver : ISocialReceiver, IServiceBase
{
    Action OnChallengeSentComplete { get; set; }
    void OnChallengeSent(string _playerName);
}
