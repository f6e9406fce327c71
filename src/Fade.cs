/*
 * Selects whether a volume fade rises from silence or drops to it.
 */
using System;

[Serializable]
public enum Fade
{
    In,
    Out,
}
