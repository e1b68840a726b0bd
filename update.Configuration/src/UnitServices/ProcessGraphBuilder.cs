/*
 * Builds a vertex-and-edge Graph of a process or of a single step by walking outward along each
 * step's dispatcher StepName links. Build creates the root node and hands each target name to
 * AddToVisited, which loads the step through the process step service, records it in _visited and
 * calls Follow; Follow then passes that step's dispatcher targets back to AddToVisited, so the two
 * form a depth-first expansion. A step that is reached again is linked to its existing node rather
 * than expanded again, which ends cycles. BuildGraph then walks the finished nodes twice, first
 * numbering vertices and collecting their data, then adding edges between those vertices.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Extensions;
using update.Lib.Contracts.Graphs;
using update.Lib.Extensions;

namespace update.Configuration.UnitServices
{
    internal class ProcessGraphBuilder
    {
        private readonly IProcessStepService _steps;
        /// <summary>
        /// Maps a step path to the loaded step and its node. An entry is made before the step is
        /// followed, which stops recursion on cyclic dispatch. The map persists across Build calls
        /// on the same instance, so ProcessStepService creates a new builder for each graph.
        /// </summary>
        private readonly IDictionary<string, Tuple<ProcessStep, ProcessGraphNode>> _visited = new Dictionary<string, Tuple<ProcessStep, ProcessGraphNode>>();

        public ProcessGraphBuilder(IConfigurationSession session)
        {
            _steps = session.GetUnitService<IProcessStepService>();
        }

        public Graph Build(Contracts.Process process)
        {
            // The root's path is "process/{Name}", so it cannot clash with a step path of the same
            // name. It is never put in _visited or followed. It only serves as the common
            // predecessor of the process's entry step and then of each phase's step.
            var processNode = new ProcessGraphNode(
                string.Format(CultureInfo.InvariantCulture, "process/{0}", process.Name)
            ) {Name = process.Name, Process = process};

            AddToVisited(process.StepName, processNode);

            if (process.Phases != null)
            {
                foreach (var phase in process.Phases)
                {
                    AddToVisited(phase.StepName, processNode);
                }
            }

            return BuildGraph(processNode);
        }

        public Graph Build(ProcessStep step)
        {
            var stepNode = new ProcessGraphNode(step.Name) {Name = step.Name, Step = step};
            // With no parent the path is just step.Name, which equals stepNode.Path, so Follow can
            // find the step in _visited under the node's own path.
            var path = BuildStepPath(step.Name, null);
            // Registered before Follow so that a dispatcher leading back to the start step links
            // to this node instead of creating a second one.
            _visited[path] = new Tuple<ProcessStep, ProcessGraphNode>(step, stepNode);
            Follow(stepNode, null);

            return BuildGraph(stepNode);
        }

        private void AddToVisited(string stepName, ProcessGraphNode processGraphNode, ProcessGraphNode parent = null)
        {
            if (string.IsNullOrEmpty(stepName))
                return;

            var stepPath = BuildStepPath(stepName, parent);

            // A second dispatcher from this node to the same target adds no second successor and
            // therefore no duplicate edge.
            var nextNode = processGraphNode.Nexts.FirstOrDefault(n => n.Path == stepPath);
            if (nextNode != null)
                return;

            Tuple<ProcessStep, ProcessGraphNode> visit;
            // The step was already expanded from another node, so the existing node is shared and
            // not followed again; this is the case that ends cycles.
            if (_visited.TryGetValue(stepPath, out visit))
            {
                processGraphNode.Nexts.Add(visit.Item2);
                return;
            }

            nextNode = new ProcessGraphNode(stepPath)
            {
                Name = stepName,
                Parent = parent,
            };

            processGraphNode.Nexts.Add(nextNode);

            // If the lookup yields null, the node keeps a null Step; Follow then stops there and
            // BuildGraph marks the vertex Undefined.
            var newStep = _steps.GetUnit(stepName);
            nextNode.Step = newStep;
            // Recorded before Follow so that any dispatcher leading back to this step links to
            // this node instead of recursing.
            _visited[stepPath] = new Tuple<ProcessStep, ProcessGraphNode>(newStep, nextNode);
            Follow(nextNode, parent);
        }

        private static string BuildStepPath(string stepName, ProcessGraphNode parent)
        {
            // Prefixes the names of all ancestors, outermost first. For example, step "C" under
            // parent "B", whose parent is "A", gives "A/B/C".
            var result = stepName;
            while (parent != null)
            {
                result = parent.Name + "/" + result;
                parent = parent.Parent;
            }

            return result;
        }

        private void Follow(ProcessGraphNode node, ProcessGraphNode parent)
        {
            // The indexer needs node.Path to be present in _visited; both callers record it before
            // calling Follow.
            var step = _visited[node.Path].Item1;

            if (step == null || step.Dispatchers == null)
                return;

            // A template name containing "SubStep", such as "RunSubStep", marks the node as
            // calling a sub-step named by the action's "name" argument. Without that argument
            // SubStepName stays null.
            if (step.Action != null && step.Action.TemplateName.IndexOf("SubStep", StringComparison.CurrentCulture) >= 0)
            {
                var argument = step.Action.Arguments.FirstOrDefault(a => a.Name == "name");
                if (argument != null)
                    node.SubStepName = argument.Value;
            }

            // Dispatchers are expanded in array order, which fixes the order of Nexts and so the
            // numbering of vertices and edges.
            foreach (var dispatcher in step.Dispatchers)
            {
                AddToVisited(dispatcher.StepName, node, parent);
            }
        }

        private static Graph BuildGraph(ProcessGraphNode node)
        {
            var vertices = new Dictionary<string, Vertex>();
            var edges = new List<Edge>();
            var data = new Dictionary<string, object>();

            var nextVertexId = 1;
            var nameToId = new Dictionary<string, string>();

            // Create vertices
            ForEachNode(node, n =>
            {
                // Ids follow pre-order visit order from the root: the root is "v1", its first
                // successor "v2", and so on. Because ForEachNode visits each path once, the keyed
                // Adds never meet a duplicate path.
                var vertexId = "v" + nextVertexId++;
                vertices.Add(n.Path, new Vertex {Id = vertexId});

                nameToId.Add(n.Path, vertexId);

                string description = null;
                // Defaults are ProcessStep with UnitId -1. A node with neither a Step nor a
                // Process, such as one whose name did not resolve, becomes Undefined and keeps -1.
                var type = UnitType.ProcessStep;
                var unitId = -1;
                if (n.Step != null)
                {
                    description = n.Step.Description;
                    unitId = n.Step.UnitId;
                }
                else if (n.Process != null)
                {
                    description = n.Process.Description;
                    unitId = n.Process.UnitId;
                    type = UnitType.Process;
                }
                else
                {
                    type = UnitType.Undefined;
                }

                data[vertexId] = new ProcessGraphVertexData
                {
                    Name = n.Name,
                    UnitId = unitId,
                    SubStepName = n.SubStepName,
                    Description = description,
                    UnitType = type
                };
            });

            // Create edges
            var nextEdgeId = 1;
            ForEachNode(node, n =>
            {
                // A node named "$return" gets a single edge back to its Parent's vertex instead of
                // edges to its own successors; with no Parent it gets no outgoing edge at all.
                if (n.Name == "$return")
                {
                    // Create a link back to the parent node
                    if (n.Parent != null)
                    {
                        edges.Add(new Edge
                        {
                            Id = "e" + nextEdgeId++,
                            Source = nameToId[n.Path],
                            Target = nameToId[n.Parent.Path]
                        });
                    }
                }
                else
                {
                    foreach (var next in n.Nexts)
                    {
                        // The first pass gave every reachable path an id, so each nameToId lookup
                        // succeeds.
                        edges.Add(new Edge
                        {
                            Id = "e" + nextEdgeId++,
                            Source = nameToId[n.Path],
                            Target = nameToId[next.Path]
                        });
                    }
                }
            });

            return new Graph
            {
                Vertices = vertices.Values.ToArray(),
                Edges = edges.ToArray(),
                Data = data
            };
        }

        /// <summary>
        /// Pre-order depth-first walk that calls action once per distinct path. The visitor is
        /// declared null first so that the lambda can refer to itself. Recursion depth grows with
        /// the longest chain of newly reached nodes.
        /// </summary>
        private static void ForEachNode(ProcessGraphNode node, Action<ProcessGraphNode> action)
        {
            var visited = new HashSet<string>();
            Action<ProcessGraphNode> visitor = null;
            visitor = n =>
            {
                if (visited.Contains(n.Path))
                    return; // trap for cyclic processes to avoid infinite loop

                visited.Add(n.Path);

                action(n);
                if (n.Nexts != null)
                    n.Nexts.ForEach(visitor);
            };

            visitor(node);
        }

        /// <summary>
        /// Path is the node's identity in every lookup and Name is the bare step or process name. A
        /// process root carries Process; other nodes carry Step, which is null when the step did
        /// not resolve.
        /// </summary>
        private class ProcessGraphNode
        {
            public ProcessGraphNode(string path)
            {
                Nexts = new List<ProcessGraphNode>();
                Path = path;
            }

            public string Path
            {
                get;
                private set;
            }

            public string Name
            {
                get;
                set;
            }

            public string SubStepName
            {
                get;
                set;
            }

            public ProcessGraphNode Parent
            {
                get;
                set;
            }

            public ProcessStep Step
            {
                get;
                set;
            }

            public Contracts.Process Process
            {
                get;
                set;
            }

            public IList<ProcessGraphNode> Nexts
            {
                get;
                private set;
            }
        }
    }
}
