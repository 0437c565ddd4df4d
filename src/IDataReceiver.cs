/*
 * Generic receiver contract: OnDataReceive delivers one value of type T.
 */
using UnityEngine;

public interface IDataReceiver<T>
{
    void OnDataReceive(T texture);
}
