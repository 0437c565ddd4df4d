/// <summary>
/// Implement this interface in order to enable the bindings to notify bound
/// controls that a property has changed
/// </summary>	

public partial interface IPropertyChanged {
    event PropertyEventHandler PropertyChanged;
}

/// <summary>
/// Handlers get only the property name, not the sender or the new value.
/// </summary>
public delegate void PropertyEventHandler(string propertyName);
