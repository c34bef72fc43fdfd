// Anchor is the engine's TextAnchor
global using Anchor = UnityEngine.TextAnchor;
