/*
 * Attribute that stores a title string on any code element and returns it through Title.
 */
using System;

namespace GALNONIX.Common.Mixed.Attribute;

[AttributeUsage(AttributeTargets.All)]
public class TitleAttribute: System.Attribute {
    public static readonly TitleAttribute Default = new();


    public TitleAttribute(): this(string.Empty) {
        // do nothing.
    }

    public TitleAttribute(string title) {
        TitleValue = title;
    }

    /// <summary>
    /// Virtual, so a subclass can override it and return something other than the stored title.
    /// </summary>
    public virtual string Title => TitleValue;
    
    private string TitleValue { get; set; }
}
