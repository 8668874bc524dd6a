// Stand-in for Entitas: IMatcher and Matcher<TEntity> (AllOf / AnyOf / NoneOf).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Entitas {

    public interface IMatcher<TEntity> where TEntity : class, IEntity {
        int[] indices { get; }
        bool Matches(TEntity entity);
    }

    public interface ICompoundMatcher<TEntity> : IMatcher<TEntity> where TEntity : class, IEntity {
        int[] allOfIndices { get; }
        int[] anyOfIndices { get; }
        int[] noneOfIndices { get; }
    }

    public interface INoneOfMatcher<TEntity> : ICompoundMatcher<TEntity> where TEntity : class, IEntity {
    }

    public interface IAnyOfMatcher<TEntity> : INoneOfMatcher<TEntity> where TEntity : class, IEntity {
        INoneOfMatcher<TEntity> NoneOf(params int[] indices);
        INoneOfMatcher<TEntity> NoneOf(params IMatcher<TEntity>[] matchers);
    }

    public interface IAllOfMatcher<TEntity> : IAnyOfMatcher<TEntity> where TEntity : class, IEntity {
        IAnyOfMatcher<TEntity> AnyOf(params int[] indices);
        IAnyOfMatcher<TEntity> AnyOf(params IMatcher<TEntity>[] matchers);
    }

    public class MatcherException : EntitasException {
        public MatcherException(int count)
            : base("A matcher used to combine others may only have one index, not " + count + "!", "Only single-index matchers can be combined.") {
        }
    }

    /// Matches entities that have all of allOf, at least one of anyOf (when given) and none of noneOf.
    /// Matchers with the same index sets are equal, so a context hands both the same group.
    public class Matcher<TEntity> : IAllOfMatcher<TEntity> where TEntity : class, IEntity {

        int[] _allOfIndices;
        int[] _anyOfIndices;
        int[] _noneOfIndices;
        int[] _indices;
        int _hash;
        bool _isHashCached;
        string _toStringCache;

        public string[] componentNames { get; set; }

        Matcher() {
        }

        public int[] allOfIndices { get { return _allOfIndices; } }
        public int[] anyOfIndices { get { return _anyOfIndices; } }
        public int[] noneOfIndices { get { return _noneOfIndices; } }

        public int[] indices {
            get {
                if (_indices == null) {
                    _indices = Distinct(_allOfIndices.Concat(_anyOfIndices).Concat(_noneOfIndices));
                }
                return _indices;
            }
        }

        public static IAllOfMatcher<TEntity> AllOf(params int[] indices) {
            var matcher = new Matcher<TEntity>();
            matcher._allOfIndices = Distinct(indices);
            // Parts that are not given are set to empty arrays in this stub, so allOfIndices,
            // anyOfIndices and noneOfIndices never return null, unlike Entitas, where a part that
            // was not given stays null; Matches then treats an empty anyOf as no condition, as a
            // null one is in Entitas.
            matcher._anyOfIndices = new int[0];
            matcher._noneOfIndices = new int[0];
            return matcher;
        }

        public static IAllOfMatcher<TEntity> AllOf(params IMatcher<TEntity>[] matchers) {
            var matcher = (Matcher<TEntity>)AllOf(MergeIndices(matchers));
            matcher.componentNames = NamesOf(matchers);
            return matcher;
        }

        public static IAnyOfMatcher<TEntity> AnyOf(params int[] indices) {
            var matcher = (Matcher<TEntity>)AllOf(new int[0]);
            matcher._anyOfIndices = Distinct(indices);
            return matcher;
        }

        public static IAnyOfMatcher<TEntity> AnyOf(params IMatcher<TEntity>[] matchers) {
            var matcher = (Matcher<TEntity>)AnyOf(MergeIndices(matchers));
            matcher.componentNames = NamesOf(matchers);
            return matcher;
        }

        IAnyOfMatcher<TEntity> IAllOfMatcher<TEntity>.AnyOf(params int[] indices) {
            _anyOfIndices = Distinct(indices);
            Changed();
            return this;
        }

        IAnyOfMatcher<TEntity> IAllOfMatcher<TEntity>.AnyOf(params IMatcher<TEntity>[] matchers) {
            componentNames = componentNames ?? NamesOf(matchers);
            return ((IAllOfMatcher<TEntity>)this).AnyOf(MergeIndices(matchers));
        }

        public INoneOfMatcher<TEntity> NoneOf(params int[] indices) {
            _noneOfIndices = Distinct(indices);
            Changed();
            return this;
        }

        public INoneOfMatcher<TEntity> NoneOf(params IMatcher<TEntity>[] matchers) {
            componentNames = componentNames ?? NamesOf(matchers);
            return NoneOf(MergeIndices(matchers));
        }

        public bool Matches(TEntity entity) {
            return entity.HasComponents(_allOfIndices)
                && (_anyOfIndices.Length == 0 || entity.HasAnyComponent(_anyOfIndices))
                && !entity.HasAnyComponent(_noneOfIndices);
        }

        void Changed() {
            _indices = null;
            _isHashCached = false;
            _toStringCache = null;
        }

        static int[] Distinct(IEnumerable<int> indices) {
            return indices.Distinct().OrderBy(i => i).ToArray();
        }

        static int[] MergeIndices(IMatcher<TEntity>[] matchers) {
            var indices = new int[matchers.Length];
            for (int i = 0; i < matchers.Length; i++) {
                if (matchers[i].indices.Length != 1) {
                    throw new MatcherException(matchers[i].indices.Length);
                }
                indices[i] = matchers[i].indices[0];
            }
            return indices;
        }

        static string[] NamesOf(IMatcher<TEntity>[] matchers) {
            foreach (var m in matchers) {
                var matcher = m as Matcher<TEntity>;
                if (matcher != null && matcher.componentNames != null) {
                    return matcher.componentNames;
                }
            }
            return null;
        }

        public override bool Equals(object obj) {
            var other = obj as Matcher<TEntity>;
            return other != null && other.GetType() == GetType()
                && _allOfIndices.SequenceEqual(other._allOfIndices)
                && _anyOfIndices.SequenceEqual(other._anyOfIndices)
                && _noneOfIndices.SequenceEqual(other._noneOfIndices);
        }

        public override int GetHashCode() {
            if (!_isHashCached) {
                var hash = GetType().GetHashCode();
                hash = Apply(hash, _allOfIndices, 3);
                hash = Apply(hash, _anyOfIndices, 307);
                hash = Apply(hash, _noneOfIndices, 647);
                _hash = hash;
                _isHashCached = true;
            }
            return _hash;
        }

        static int Apply(int hash, int[] indices, int factor) {
            foreach (var index in indices) {
                hash = unchecked(hash * 31 + index * factor);
            }
            return unchecked(hash * 17 + indices.Length);
        }

        public override string ToString() {
            if (_toStringCache == null) {
                var sb = new StringBuilder();
                Append(sb, "AllOf", _allOfIndices);
                Append(sb, "AnyOf", _anyOfIndices);
                Append(sb, "NoneOf", _noneOfIndices);
                _toStringCache = sb.ToString();
            }
            return _toStringCache;
        }

        void Append(StringBuilder sb, string prefix, int[] indices) {
            if (indices.Length == 0) {
                return;
            }
            if (sb.Length > 0) {
                sb.Append(".");
            }
            sb.Append(prefix).Append("(");
            for (int i = 0; i < indices.Length; i++) {
                if (i > 0) {
                    sb.Append(", ");
                }
                var index = indices[i];
                sb.Append(componentNames != null && index < componentNames.Length ? componentNames[index] : index.ToString());
            }
            sb.Append(")");
        }
    }
}
