// Stand-in for Behavior Designer (an outside asset, not here): the scripts only switch its
// components on and off, so they are bare Behaviours; no trees run.
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public class BehaviorTree : Behaviour
    {
    }
}

namespace BehaviorDesigner.Runtime.Tactical
{
    public class Shootable : Behaviour
    {
    }
}

// The scripts import these two namespaces but use nothing from them. A namespace with no type in
// it is not written into the assembly, so each holds one internal placeholder to exist for `using`.
namespace BehaviorDesigner.Runtime.Tasks.Unity.UnityAnimator
{
    internal static class NamespacePlaceholder { }
}

namespace BehaviorDesigner.Runtime.Tasks.Unity.UnityGameObject
{
    internal static class NamespacePlaceholder { }
}
