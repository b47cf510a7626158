/*
 * Adds two extra shape fields to the stateful namespace shape and places them as decorators: an
 * image loaded from the domain model's resources and a stereotype text label.
 * InitializeShapeFields must run before InitializeDecorators, because the decorators find their
 * fields by the names given in the first method.
 */
using System.Collections.Generic;
using System.Text;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace SOLMEREN.Tools.Dsl
{
	public partial class StatefulNamespaceShape
	{
        protected override void InitializeShapeFields(IList<ShapeField> shapeFields)
        {
            // The base call keeps the inherited fields, and the icon and stereotype fields are
            // appended after them.
            base.InitializeShapeFields(shapeFields);
            ImageField solmerenIconDecorator = new ImageField("SOLMERENIconDecorator");

            solmerenIconDecorator.DefaultImage = ImageHelper.GetImage(SOLMERENToolsDomainModel.SingletonResourceManager.GetObject("StatefulNamespaceShapeSOLMERENIconDecoratorDefaultImage"));
            shapeFields.Add(solmerenIconDecorator);

            // Custom code: stereotype.
            TextField stereotype = new TextField("Stereotype");
            // The label's starting text comes from the domain model's resource manager, not from
            // the shape's model element.
            stereotype.DefaultText = SOLMERENToolsDomainModel.SingletonResourceManager.GetString("StatefulNamespaceShapeStereotypeDefaultText");
            stereotype.DefaultFocusable = true;
            stereotype.DefaultAutoSize = true;
            stereotype.AnchoringBehavior.MinimumHeightInLines = 1;
            stereotype.AnchoringBehavior.MinimumWidthInCharacters = 1;
            // Reports the label to accessibility clients with the Invisible state.
            stereotype.DefaultAccessibleState = System.Windows.Forms.AccessibleStates.Invisible;
            shapeFields.Add(stereotype);
        }

        protected override void InitializeDecorators(IList<ShapeField> shapeFields, IList<Decorator> decorators)
        {
            base.InitializeDecorators(shapeFields, decorators);

            // This name must match the one given to the ImageField in InitializeShapeFields
            // exactly, or the lookup finds no field to decorate.
            ShapeField solmerenIconDecoratorShapeField = ShapeElement.FindShapeField(shapeFields, "SOLMERENIconDecorator");
            Decorator decorator = new ShapeDecorator(solmerenIconDecoratorShapeField, ShapeDecoratorPosition.InnerTopRight, PointD.Empty);
            decorators.Add(decorator);

            ShapeField stereotypeField = ShapeElement.FindShapeField(shapeFields, "Stereotype");
            // The offset moves the stereotype label 0.15 diagram units down from the inner
            // top-left corner, while the icon sits in the opposite top corner.
            Decorator stereotypeFieldDecorator = new ShapeDecorator(stereotypeField, ShapeDecoratorPosition.InnerTopLeft, new PointD(0.0, 0.15));
            decorators.Add(stereotypeFieldDecorator);
        }
    }
}
