/*
 * Caches, per archipelago id in the definitions, whether the object can be transferred there.
 * UpdateTransferStatus fills the cache, and CanTransferToArch throws KeyNotFoundException for any
 * id it did not fill.
 */
using System.Collections.Generic;

public class ObjectTransferStatus
{
    private readonly Dictionary<string, bool> _canTransferByArchipelagId = new Dictionary<string, bool>();
    public ObjectTransferStatus(IMovableObject transferObject)
    {
        TransferObject = transferObject;
    }

    public IMovableObject TransferObject { get; private set; }

    public void UpdateTransferStatus(IDataCenter dataCenter)
    {
        foreach (string archipelagoId in dataCenter.Definitions.Archipelagos.Keys)
            _canTransferByArchipelagId[archipelagoId] = TransferObject.CanTransferTo(archipelagoId);
    }

    public bool CanTransferToArch(string archipelagId)
    {
        return _canTransferByArchipelagId[archipelagId];
    }
}
