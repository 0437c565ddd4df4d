/*
 * Contract for anything that exposes a read-only Emblem from the Guilds.Models namespace.
 */
using Guilds.Models;
using UnityEngine;

public interface IEmblemHolder
{
    Emblem Emblem { get; }
}
