/*
 * Timer kinds visible only inside this assembly; FormTimer is 0 and the default.
 */
namespace TordeRio.Dix.State
{
  internal enum DixTimerType
  {
    FormTimer,
    SystemTimer,
    ThreadTimer
  }
}
