// ResourceSnapshot: what an ISnapshotProvider reports when it takes a snapshot.
public class ResourceSnapshot
{
}
