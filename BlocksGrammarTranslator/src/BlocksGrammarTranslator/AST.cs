/*
 * Builds an ANTLR tree from an integer-array program via the given MarkerTranslator and keeps one
 * cursor node that all other methods share. Navigation methods move the cursor down, up or to the
 * next node in pre-order, and the queries read the type, text or children of whatever node the
 * cursor holds.
 */
using System;
using Antlr.Runtime;
using Antlr.Runtime.Tree;

namespace BlocksGrammarTranslator {
    class AST {
        private CommonTree tree;
        private CommonTree actual;

        public AST(int[][] program, MarkerTranslator translator) {
            this.tree = translator.translate(program);
            this.actual = this.tree;
        }

        public int getType() {
            return this.actual.Type;
        }

        public string getText() {
            return this.actual.Text;
        }

        public void setChild(int i) {
            this.actual = (CommonTree) this.actual.GetChild(i);
        }

        public void toParent() {
            this.actual = (CommonTree) this.actual.Parent;
        }

        /// <summary>
        /// Climbs until the cursor's type matches, staying put if it already does; with no match it
        /// stops at the root.
        /// </summary>
        public void toParent(int type) {
            while (this.actual.Type != type && this.actual.Parent != null) {
                this.actual = (CommonTree) this.actual.Parent;
            }
        }

        public CommonTree getChild(int i) {
            return (CommonTree) this.actual.GetChild(i);
        }

        public CommonTree getNode() {
            return this.actual;
        }

        public int getChildCount() {
            return this.actual.ChildCount;
        }

        /// <summary>
        /// Steps in pre-order: first child, else the next sibling of the nearest ancestor that has
        /// one; at the last node it returns false and leaves the cursor unchanged.
        /// </summary>
        public bool next() {
            BaseTree tree = this.actual;
            if (tree.ChildCount > 0) {
                this.actual = (CommonTree) tree.GetChild(0);
                return true;
            }
            while (true) {
                CommonTree parent = (CommonTree) tree.Parent;
                if (parent == null) break;
                int i = tree.ChildIndex + 1;
                if (parent.ChildCount > i) {
                    this.actual = (CommonTree) tree.Parent.GetChild(i);
                    return true;
                }
                tree = parent;
            }
            return false;
        }
    }
}
