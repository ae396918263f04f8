// Stand-in for DigitalRuby.ThunderAndLightning: a lightning bolt along a path of points (data only).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DigitalRuby.ThunderAndLightning
{
    [Serializable]
    public class LightningBoltPathList
    {
        public List<GameObject> List = new List<GameObject> { null, null };
    }

    public class LightningBoltPathScriptBase : MonoBehaviour
    {
        public LightningBoltPathList LightningPath = new LightningBoltPathList();
    }
}
