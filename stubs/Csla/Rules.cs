// Stand-in for CSLA .NET: business rules per object, the rule context and the Lambda rule.
using System;
using System.Collections.Generic;
using System.Linq;
using Csla.Core;

namespace Csla.Rules
{
    /// <summary>
    /// Each run of a rule gets a fresh RuleContext, whose results replace that rule's previous ones
    /// in BusinessRules; HasNoErrors holds while no stored context has an error result, and
    /// Snapshot and Restore swap the whole result map.
    /// </summary>
    public abstract class BusinessRule
    {
        protected BusinessRule(IPropertyInfo primaryProperty)
        {
            PrimaryProperty = primaryProperty;
        }

        public IPropertyInfo PrimaryProperty { get; private set; }

        protected internal abstract void Execute(RuleContext context);
    }

    public class RuleContext
    {
        internal readonly List<Tuple<IPropertyInfo, string, bool>> Results = new List<Tuple<IPropertyInfo, string, bool>>();

        internal RuleContext(BusinessRule rule, object target)
        {
            Rule = rule;
            Target = target;
        }

        public BusinessRule Rule { get; private set; }
        public object Target { get; private set; }

        internal bool HasErrors
        {
            get { return Results.Any(r => r.Item3); }
        }

        public void AddErrorResult(string description)
        {
            AddErrorResult(Rule.PrimaryProperty, description);
        }

        public void AddErrorResult(IPropertyInfo property, string description)
        {
            Results.Add(Tuple.Create(property, description, true));
        }

        public void AddInformationResult(IPropertyInfo property, string description)
        {
            Results.Add(Tuple.Create(property, description, false));
        }
    }

    /// <summary>
    /// Keeps the rules of one object and the results of each rule's last run.
    /// </summary>
    public class BusinessRules
    {
        private readonly object _target;
        private readonly List<BusinessRule> _rules = new List<BusinessRule>();
        private Dictionary<BusinessRule, RuleContext> _results = new Dictionary<BusinessRule, RuleContext>();

        internal BusinessRules(object target)
        {
            _target = target;
        }

        internal bool HasNoErrors
        {
            get { return !_results.Values.Any(c => c.HasErrors); }
        }

        public void AddRule(BusinessRule rule)
        {
            _rules.Add(rule);
        }

        public void CheckRules(IPropertyInfo property)
        {
            // Runs only the rules whose primary property is this same instance, in the order they
            // were added; CSLA also orders rules by priority, runs dependent properties' rules and
            // returns the affected property names.
            foreach (var rule in _rules.Where(r => r.PrimaryProperty == property).ToList())
            {
                Run(rule);
            }
        }

        public void CheckRules()
        {
            foreach (var rule in _rules.ToList())
            {
                Run(rule);
            }
        }

        internal object Snapshot()
        {
            return new Dictionary<BusinessRule, RuleContext>(_results);
        }

        internal void Restore(object snapshot)
        {
            _results = (Dictionary<BusinessRule, RuleContext>)snapshot;
        }

        private void Run(BusinessRule rule)
        {
            var context = new RuleContext(rule, _target);
            try
            {
                rule.Execute(context);
            }
            catch (Exception ex)
            {
                // As in CSLA, a rule that throws counts as broken instead of failing the caller.
                context.AddErrorResult(ex.Message);
            }
            _results[rule] = context;
        }
    }
}

namespace Csla.Rules.CommonRules
{
    public class Lambda : BusinessRule
    {
        private readonly Action<RuleContext> _rule;

        public Lambda(IPropertyInfo primaryProperty, Action<RuleContext> rule)
            : base(primaryProperty)
        {
            _rule = rule;
        }

        protected internal override void Execute(RuleContext context)
        {
            _rule(context);
        }
    }
}

namespace Csla
{
    /// <summary>
    /// Lets files that import only Csla write CommonRules.Lambda.
    /// </summary>
    public static class CommonRules
    {
        public class Lambda : Rules.CommonRules.Lambda
        {
            public Lambda(IPropertyInfo primaryProperty, Action<Rules.RuleContext> rule)
                : base(primaryProperty, rule)
            {
            }
        }
    }
}
