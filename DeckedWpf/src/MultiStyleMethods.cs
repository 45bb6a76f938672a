/*
 * Extension method that folds a second style into the first: it adopts the second's target type
 * when that is more derived, merges the second's BasedOn chain first, then appends its setters and
 * triggers and copies its resources, overwriting equal keys.
 */
using System;
using System.Windows;
namespace DeckedWpf
{
  public static class MultiStyleMethods
  {
    public static void Merge(this Style style1, Style style2)
    {
      if (style1 == null)
        throw new ArgumentNullException("style1");
      if (style2 == null)
        throw new ArgumentNullException("style2");

      if (style1.TargetType.IsAssignableFrom(style2.TargetType))
      {
        style1.TargetType = style2.TargetType;
      }

      if (style2.BasedOn != null)
      {
        Merge(style1, style2.BasedOn);
      }

      foreach (var setter in style2.Setters)
      {
        style1.Setters.Add(setter);
      }

      foreach (var trigger in style2.Triggers)
      {
        style1.Triggers.Add(trigger);
      }

      foreach (var key in style2.Resources.Keys)
      {
        style1.Resources[key] = style2.Resources[key];
      }
    }
  }
}
