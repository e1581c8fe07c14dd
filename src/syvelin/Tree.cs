/*
 * A generic tree node with a value, a parent link and an ordered child list. AddChild first
 * removes a node from any earlier parent, so each node sits in one child list. Traverse walks
 * depth first, parent before children, printing each value indented two spaces per level and
 * returning the nodes in that order; a null node gives an empty list.
 */
using System.Collections.Generic;

namespace syvelin
{
	public class Tree<T>
	{
		private T				m_data;
		private Tree<T>			m_parent;
		private List<Tree<T>>	m_children = new List<Tree<T>>();

		public Tree(T data)
		{
			m_data = data;
		}

		public T				data		{ get { return m_data; } set { m_data = value; } }
		public Tree<T>			parent		{ get { return m_parent; } }
		public List<Tree<T>>	children	{ get { return m_children; } }

		public Tree<T> AddChild(T data)
		{
			return AddChild(new Tree<T>(data));
		}

		public Tree<T> AddChild(Tree<T> child)
		{
			if(child.m_parent != null) child.m_parent.m_children.Remove(child);
			child.m_parent = this;
			m_children.Add(child);
			return child;
		}

		public static List<Tree<T>> Traverse(Tree<T> node)
		{
			List<Tree<T>> _visited = new List<Tree<T>>();
			traverse(node, 0, _visited);
			return _visited;
		}

		private static void traverse(Tree<T> node, int level, List<Tree<T>> visited)
		{
			if(node == null) return;
			visited.Add(node);
			Console.WriteLine(new string(' ', level * 2) + node.m_data);
			for(int i = 0; i < node.m_children.Count; i++)
			{
				traverse(node.m_children[i], level + 1, visited);
			}
		}
	}
}
