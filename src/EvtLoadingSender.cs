// Loading-funnel analytics sender: writes the loading_evt events to the log.
public class EvtLoadingSender : Garsatia.Core.Log.VerticaLogSender
{
    /// <summary>
    /// Each member's name is the event's label; declaration order gives the values 0 to 20, so
    /// reordering the members changes those numbers.
    /// </summary>
    public enum LoadingEvent
    {
        _010_loading_begin,
        _020_unload_bundles,
        _030_manifest_loading,
        _0311_manifest_get_text_error,
        _0312_manifest_proxy_error,
        _0313_manifest_string_empty,
        _031_manifest_parse,
        _032_content_loading,
        _033_content_processing,
        _040_content_parse,
        _050_load_bundles,
        _060_initializing,
        _061_session_recieving,
        _062_transport_creating,
        _063_group_request,
        _064_init_request,
        _065_processing_init,
        _066_bad_state_processing,
        _067_client_world_creating,
        _068_game_helpers_init,
        _070_loading_done
    }

    /// <summary>
    /// Every instance uses the log name evt_loading and the event type loading_evt.
    /// </summary>
    public EvtLoadingSender() : base("evt_loading", UserEventType.loading_evt)
    {
    }
}
