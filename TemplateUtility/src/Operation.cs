/*
 * Holds one text-editing step as five settable values: a type string, an order number, and old,
 * new and other strings. ToString joins them with semicolons in that order; for example "insert",
 * 2, "a", "b", "" gives "insert;2;a;b;", and null strings come out empty.
 */
namespace TemplateUtility {
	using System.Diagnostics;

	/// <summary>
	/// The debugger steps over this class's members.
	/// </summary>
	[DebuggerNonUserCode()]
	public class Operation {
		private string operationType;
		private int order;
		private string oldString;
		private string newString;
		private string otherString;

		public Operation() { }

		public Operation(string OperationType, int Order, string OldString, string NewString, string OtherString) {
			this.operationType = OperationType;
			this.order = Order;
			this.oldString = OldString;
			this.newString = NewString;
			this.otherString = OtherString;
		}

		public string OperationType {
			get {return this.operationType;}
			set {this.operationType = value;}
		}

		public int Order {
			get {return this.order;}
			set {this.order = value;}
		}

		public string OldString {
			get {return this.oldString;}
			set {this.oldString = value;}
		}

		public string NewString {
			get {return this.newString;}
			set {this.newString = value;}
		}

		public string OtherString {
			get {return this.otherString;}
			set {this.otherString = value;}
		}

		public override string ToString() {
			return this.operationType + ";" + this.order.ToString() + ";" + this.oldString + ";" + this.newString + ";" + this.otherString;
		}
	}
}
