/*
 * Three-way switch of Off, On or Mute; Off is the zero default.
 */
namespace GALNONIX.Common.Mixed.Enums;

public enum EnabledState {
    Off,
    On,
    Mute
}
