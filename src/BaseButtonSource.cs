/*
 * Base class for timed HUD buttons that holds the observable state shared by every button source.
 * Subclasses fill it through protected setters and override Update, OnClick and Unsubscribe.
 * Listeners subscribe to PropertyChanged, which passes the source and the changed property's name.
 */
using System;


using UnityEngine;

public abstract class BaseButtonSource : ITimedButtonSource
{
    #region Fields

    private string _iconKey;
    private bool _isVisible;
    private string _layoutProgressKey;

    #endregion

    #region ITimedButtonSource

    /// <summary>
    /// Raised with the property's name as a string, so listeners compare against literals such as
    /// "IconKey" or "IsVisible".
    /// </summary>
    public event Action<ITimedButtonSource, string> PropertyChanged;

    
    public string IconKey
    {
        get
        {
            return _iconKey;
        }
        
        protected set
        {
            // Only IconKey suppresses repeat assignments; LayoutSpriteName and IsVisible notify on
            // every set, even when the value is unchanged.
            if (value == _iconKey)
                return;
            
            _iconKey = value;
            
            OnPropertyChanged("IconKey");
        }
    }
    
    public string LayoutSpriteName
    {
        get
        {
            return _layoutProgressKey;
        }
        
        protected set
        {
            _layoutProgressKey = value;
            
            OnPropertyChanged("LayoutSpriteName");
        }
    }
    
    public virtual bool LoadIcon
    {
        get
        {
            return false;
        }
    }
    
    public virtual Color TimeColor
    {
        get
        {
            return Color.white;
        }
    }
    
    public virtual UILabel.Effect EffectStyle
    {
        get
         {
            return UILabel.Effect.Shadow;
        }
    }
    
    /// <summary>
    /// Title, TimeLeft, BackgroundSpriteName and Order are auto-properties that raise no
    /// notification when set, so listeners must poll them.
    /// </summary>
    public virtual string Title
    {
        get;
        
        protected set;
    }
    
    public virtual string TimeLeft
    {
        get;
        
        protected set;
    }
    
    public virtual string BackgroundSpriteName
    {
        get;
        
        protected set;
    }
    
    public bool IsVisible
    {
        get
        {
            return _isVisible;
        }
        protected set
        {
            _isVisible = value;
            
            this.OnPropertyChanged("IsVisible");
        }
    }
    
    public int Order
    {
        get;
        
        protected set;
    }
    
    public virtual void Update()
    {
    }
    
    public virtual void OnClick()
    {
    }

    public virtual void Unsubscribe()
    {
    }
    #endregion

    #region Methods

    protected virtual void OnPropertyChanged(string name)
    {
        // The handler is copied to a local first, so a subscriber removed between the null check
        // and the call cannot leave a null delegate to invoke.
        Action<ITimedButtonSource, string> handler = this.PropertyChanged;
        if (handler != null) handler(this, name);
    }

    #endregion
}
