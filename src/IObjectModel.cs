/*
 * Base contract for game object models: identity, type and definition access, logic and view
 * states with change events, state timing and speed-up support. Parse fills the model from an
 * AJSValue hash, and Destroy ends its use.
 */
using System;

public interface IObjectModel : ITickable, ISpeedUpCompatible {

    event Action<ObjectModelEvent> OnViewStateIdChanged;

    event Action<ObjectModelStateChangedEvent> OnStateIdChanged;

    void Parse(AJSValue hash);

    int ItemId {
        get;
    }

    string TypeId {
        get;
    }

    Type DefType {
        get;
    }

    int StateId {
        get;
    }

    TimeSpan TimeToNextState {
        get;
    }
    ObjectDefinition DefinitionBase { get; }

    int BuyNextStateCost { get; }
    int ViewStateId { get; }
    long StateStartDate { get; }
    long StateExpiresDate { get; }
    string BlockedMessage { get; }
    bool IsVisible { get; }

    /// <summary>
    /// Typed definition access, limited to ObjectDefinition subtypes.
    /// </summary>
    T GetDefinition<T>() where T : ObjectDefinition;

    void Destroy();

    bool CanSpeedUpState();

    bool IsProcessing();

    void SetViewStateId(int i);

    bool IsAvailable();
}
