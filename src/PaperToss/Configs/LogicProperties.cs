using System;
using PaperToss.Consts;

namespace PaperToss.Configs
{
    /// <summary>
    /// A stage's rules: XFromYAttempts wins with requiredHitThrows hits out of availableThrows,
    /// Continuous goes on until the first miss. Wind is rolled per shot between the two forces.
    /// </summary>
    [Serializable]
    public struct LogicProperties
    {
        public StageLogicName logicType;
        public int requiredHitThrows;
        public int availableThrows;

        public bool windActive;
        public float minWindForce;
        public float maxWindForce;

        /// <summary>
        /// Distances from the bin, in world units, between which a throw is pulled toward it.
        /// </summary>
        public float minDiffToCorrectThrow;
        public float maxDiffToCorrectThrow;
    }
}
