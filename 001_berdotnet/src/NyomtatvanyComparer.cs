using System.Collections.Generic;

namespace berdotnet
{
    /// <summary>
    /// Két dolgozó-nyomtatvány hozzárendelés akkor egyezik, ha ugyanarra a nyomtatványra (év és
    /// nyomtatvány azonosító) szól; a Distinct így nyomtatványonként egy rekordot tart meg.
    /// </summary>
    public class NyomtatvanyComparer : IEqualityComparer<EditableApehDolgNyomtRecord>
    {
        public bool Equals(EditableApehDolgNyomtRecord x, EditableApehDolgNyomtRecord y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (x == null || y == null) return false;
            return x.Ev == y.Ev && x.NyomtTipAzon == y.NyomtTipAzon;
        }

        public int GetHashCode(EditableApehDolgNyomtRecord obj)
        {
            return obj == null ? 0 : obj.Ev.GetHashCode() ^ (obj.NyomtTipAzon ?? string.Empty).GetHashCode();
        }
    }
}
