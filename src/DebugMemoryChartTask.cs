/*
 * Initialises the line chart resolved from the container when the task starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugMemoryChartTask : ContainerTask
{
    public DebugMemoryChartTask()
    {
    }

    public override void Start()
    {
        base.Start();

        Container.Use<SimpleLineChart>().Init();
    }
}
