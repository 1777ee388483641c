// Stands in for the inspector-validation library's self-validation types.
using System.Collections.Generic;

namespace Sirenix.OdinInspector
{
    public interface ISelfValidator
    {
        void Validate(SelfValidationResult result);
    }

    public class SelfValidationResult
    {
        public List<string> Warnings { get; } = new List<string>();
        public void AddWarning(string message) => Warnings.Add(message);
    }
}
