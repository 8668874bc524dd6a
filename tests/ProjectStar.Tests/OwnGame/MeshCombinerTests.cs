using UnityEngine;
using Xunit;

namespace ProjectStar.Tests.OwnGame
{
    public class MeshCombinerTests
    {
        static MeshFilter Child(Transform parent, Vector3 position, Material material)
        {
            var child = new GameObject("piece");
            child.transform.SetParent(parent);
            child.transform.localPosition = position;
            var filter = child.AddComponent<MeshFilter>();
            filter.sharedMesh = new Mesh
            {
                vertices = new[] { Vector3.zero, Vector3.right, Vector3.up },
                triangles = new[] { 0, 1, 2 },
            };
            child.AddComponent<MeshRenderer>().sharedMaterial = material;
            return filter;
        }

        [Fact]
        public void CombinesChildMeshesInItsLocalSpaceAndHidesTheirRenderers()
        {
            var material = new Material(Shader.Find("Standard"));
            var root = new GameObject("combined");
            // The root sits at x = 10, so a result in world space would differ from one in the
            // root's local space.
            root.transform.position = new Vector3(10, 0, 0);
            var combiner = root.AddComponent<MeshCombiner>();
            // Only the renderers are turned off. The child objects stay active, as the last two
            // asserts check.
            combiner.DeactivateCombinedChildren = false;
            combiner.DeactivateCombinedChildrenMeshRenderers = true;
            var first = Child(root.transform, Vector3.zero, material);
            var second = Child(root.transform, new Vector3(0, 0, 5), material);

            combiner.CombineMeshes(false);

            var mesh = root.GetComponent<MeshFilter>().sharedMesh;
            Assert.Equal(6, mesh.vertices.Length);
            // Vertex 4 is the second piece's Vector3.right moved by its local offset (0, 0, 5),
            // giving (1, 0, 5) with nothing of the root's x = 10.
            Assert.Equal(new Vector3(1, 0, 5), mesh.vertices[4]);
            // The second triangle's indices are shifted by the first mesh's 3 vertices.
            Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, mesh.triangles);
            Assert.Same(material, root.GetComponent<MeshRenderer>().sharedMaterial);
            Assert.False(first.GetComponent<MeshRenderer>().enabled);
            Assert.True(second.gameObject.activeSelf);
        }
    }
}
