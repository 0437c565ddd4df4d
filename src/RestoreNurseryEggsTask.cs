/*
 * Calls RestoreDragons on every nursery view the map view holds, passing the map view, then
 * completes the task synchronously within Start.
 */
using UnityEngine;

#region


#endregion

public class RestoreNurseryEggsTask : ContainerTask
{
        #region Overriden

        public override void Start()
        {
            base.Start();

            MapView mapView = Container.Use<MapView>();
            NurseryMapObjectView[] nurseryViews = mapView.GetViews<NurseryMapObjectView>();
            foreach (NurseryMapObjectView view in nurseryViews)
            {
                view.RestoreDragons(mapView);
            }
            CallComplete();
        }

        #endregion
}
