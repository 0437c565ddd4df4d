/*
 * Service for moving an object between islands and archipelagos. It holds the object through
 * PutObject, GetObject and ClearObject, exposes source and target ids with change flags, checks
 * transfers in both directions, and can resume a transfer, with OnTransferResume passing the
 * object model.
 */
using System;

public interface IObjectTransferService : IServiceBase {

    bool TransferInProgress { get; }

    string SourceArchipelagoId { get; }

    int SourceIslandId { get; }

    bool IsArchipelagoChanged { get; }

    bool IsIslandChanged { get; }

    string TargetArchipelagoId { get; }

    int TargetIslandId { get; }

    string ToArchipelagoId { get; }

    string MigrationTargetArchipelago { get; }

    IMovableObject GetObject();

    void PutObject(IMovableObject objectToMove);

    void PutObject(IMovableObject objectToMove, string toArchipelagoId);

    void ClearObject();

    bool CanTransferTo(string archipelagoId);

    bool CanTransferFrom(int itemId, string archipelagoId);

    event Action<IObjectModel> OnTransferResume;

    void ResumeTransfer();
}
