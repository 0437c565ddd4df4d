/*
 * Declares a disposable tab that can be shown or hidden, searched, suspended and resumed, with a
 * list of callbacks for when resuming completes.
 */
using System.Collections.Generic;

public interface ITabContent : System.IDisposable {
    List<EventDelegate> onResumeComplete { get; }
    bool Visible { get; set; }
    void ApplySearch(string searchText);
    string LastSearchPattern { get; set; }
    void Resume();
    void Suspend();
}
