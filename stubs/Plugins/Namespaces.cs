// Stand-ins for the TouchScript and AdvancedShooterKit plug-ins: only the namespaces that the
// scripts import. Nothing of them is called.
namespace TouchScript.Gestures { }
namespace TouchScript.Gestures.TransformGestures { }
namespace AdvancedShooterKit { }
