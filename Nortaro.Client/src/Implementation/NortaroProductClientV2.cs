/*
 * Exposes a remote API's product-management operations as asynchronous calls. It covers products
 * and, under each product, features, limitations, constrained variables, variables, email
 * templates, analytical fields, usage modules, usage features, software shipment properties,
 * software release limitations and software shipments, plus export, import and history. Every
 * operation comes as a pair: the overload without a token forwards to the overload that takes a
 * CancellationToken, passing CancellationToken.None. The token overload gives a lambda that calls
 * the matching _nortaroApiProxy method to the inherited ExecuteFunction, typed with the result DTO
 * and BaseErrorResponse. Every proxy call receives _isvId as its first argument, and export is the
 * only operation that skips ExecuteFunction.
 */
using System.Collections.Generic;
using System;
using System.Threading;
using System.Threading.Tasks;
using Nortaro.Client.Interfaces;

namespace Nortaro.Client.Implementation
{
    /// <summary>
    /// Declares no fields of its own. Every method reads only the inherited _isvId and
    /// _nortaroApiProxy, so the isv id and proxy given to the constructor decide where every
    /// request goes.
    /// </summary>
    internal class NortaroProductClientV2 : NortaroControllerClientBase, INortaroProductClientV2
    {
        /// <summary>
        /// Passes both arguments straight to the base constructor. The isv id becomes the first
        /// argument of every proxy request in this class, and the proxy is the only object any
        /// method calls.
        /// </summary>
        public NortaroProductClientV2(Guid isvId, IApiProxiesV2 nortaroApiProxy) : base(isvId, nortaroApiProxy)
        {

        }
        /// <summary>
        /// Forwards with CancellationToken.None, so the caller cannot cancel this request once it
        /// has started.
        /// </summary>
        public async Task<ApiResponse<ICollection<ProductDto>>> GetAllProductsAsync()
        {
            return await GetAllProductsAsync(CancellationToken.None);
        }
        /// <summary>
        /// Sends null as the name argument, which makes this the unnamed case of the name-taking
        /// overload. The proxy call sits inside a lambda, so the request starts only when
        /// ExecuteFunction invokes the delegate.
        /// </summary>
        public async Task<ApiResponse<ICollection<ProductDto>>> GetAllProductsAsync(CancellationToken cancellationToken)
        {
            return await ExecuteFunction<ICollection<ProductDto>, BaseErrorResponse>(() => _nortaroApiProxy.GetAllProductsAsync(_isvId, null, cancellationToken));
        }
        /// <summary>
        /// Forwards the name unchanged, whether it is null or empty. Calling this with null
        /// produces the same proxy call as the parameterless overload.
        /// </summary>
        public async Task<ApiResponse<ICollection<ProductDto>>> GetAllProductsAsync(string name)
        {
            return await GetAllProductsAsync(name, CancellationToken.None);
        }
        /// <summary>
        /// Calls the same proxy method as the unnamed overload; the only difference is that the
        /// caller's name reaches the proxy instead of null.
        /// </summary>
        public async Task<ApiResponse<ICollection<ProductDto>>> GetAllProductsAsync(string name, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<ICollection<ProductDto>, BaseErrorResponse>(() => _nortaroApiProxy.GetAllProductsAsync(_isvId, name, cancellationToken));

        }
        /// <summary>
        /// Convenience overload; it runs the token version below with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<ProductDto>> GetProductAsync(Guid product_id)
        {
            return await GetProductAsync(product_id, CancellationToken.None);
        }
        /// <summary>
        /// Fetches one product by id. ExecuteFunction gets the proxy task through a lambda and
        /// returns it as ApiResponse&lt;ProductDto&gt;, with BaseErrorResponse as the error type
        /// parameter.
        /// </summary>
        public async Task<ApiResponse<ProductDto>> GetProductAsync(Guid product_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<ProductDto, BaseErrorResponse>(() => _nortaroApiProxy.GetProductAsync(_isvId, product_id, cancellationToken));
        }


        /// <summary>
        /// Non-cancellable form of the details lookup; it forwards CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<ProductDetailsDto>> GetProductDetailsAsync(Guid product_id)
        {
            return await GetProductDetailsAsync(product_id, CancellationToken.None);
        }

        /// <summary>
        /// Sends the same arguments as GetProductAsync (isv id, product id, token) but calls a
        /// different proxy method, and the result is typed ProductDetailsDto instead of ProductDto.
        /// </summary>
        public async Task<ApiResponse<ProductDetailsDto>> GetProductDetailsAsync(Guid product_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<ProductDetailsDto, BaseErrorResponse>(() => _nortaroApiProxy.GetProductDetailsAsync(_isvId, product_id, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<ProductDto>> AddProductAsync(ProductDto productDto)
        {
            return await AddProductAsync(productDto, CancellationToken.None);
        }

        /// <summary>
        /// Hands the DTO to the proxy as given. No null check or field validation is done in this
        /// method before the request.
        /// </summary>
        public async Task<ApiResponse<ProductDto>> AddProductAsync(ProductDto productDto, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<ProductDto, BaseErrorResponse>(() => _nortaroApiProxy.AddProductAsync(_isvId, productDto, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<ProductDto>> UpdateProductAsync(ProductDto productDto)
        {
            return await UpdateProductAsync(productDto, CancellationToken.None);
        }

        /// <summary>
        /// No separate product id is sent, so the product to update is identified only through the
        /// contents of the DTO.
        /// </summary>
        public async Task<ApiResponse<ProductDto>> UpdateProductAsync(ProductDto productDto, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<ProductDto, BaseErrorResponse>(() => _nortaroApiProxy.UpdateProductAsync(_isvId, productDto, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse> DeleteProductAsync(Guid product_id)
        {
            return await DeleteProductAsync(product_id, CancellationToken.None);
        }

        /// <summary>
        /// Uses the ExecuteFunction overload with a single type argument, which yields a
        /// non-generic ApiResponse with no body. Only the error type, BaseErrorResponse, is given.
        /// </summary>
        public async Task<ApiResponse> DeleteProductAsync(Guid product_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<BaseErrorResponse>(() => _nortaroApiProxy.DeleteProductAsync(_isvId, product_id, cancellationToken));
        }


        /// <summary>
        /// Lists a product's features without a cancellation token.
        /// </summary>
        public async Task<ApiResponse<ICollection<FeatureDto>>> GetAllFeaturesAsync(Guid product_id)
        {
            return await GetAllFeaturesAsync(product_id, CancellationToken.None);
        }

        /// <summary>
        /// Feature calls are all scoped to one product. The proxy receives _isvId, then product_id,
        /// then any feature-specific argument, and this call returns the whole collection.
        /// </summary>
        public async Task<ApiResponse<ICollection<FeatureDto>>> GetAllFeaturesAsync(Guid product_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<ICollection<FeatureDto>, BaseErrorResponse>(() => _nortaroApiProxy.GetAllFeaturesAsync(_isvId, product_id, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<FeatureDto>> GetFeatureByIdAsync(Guid product_id, Guid feature_id)
        {
            return await GetFeatureByIdAsync(product_id, feature_id, CancellationToken.None);
        }

        /// <summary>
        /// Needs both ids. The feature id is sent after product_id, so passing them in swapped
        /// order still compiles, because both are Guid, but it names a different resource.
        /// </summary>
        public async Task<ApiResponse<FeatureDto>> GetFeatureByIdAsync(Guid product_id, Guid feature_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<FeatureDto, BaseErrorResponse>(() => _nortaroApiProxy.GetFeatureByIdAsync(_isvId, product_id, feature_id, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<FeatureDto>> AddFeatureAsync(Guid product_id, FeatureDto featureDto)
        {
            return await AddFeatureAsync(product_id, featureDto, CancellationToken.None);
        }

        /// <summary>
        /// The product comes from product_id and the new feature's data from the DTO. The DTO is
        /// passed through without checks.
        /// </summary>
        public async Task<ApiResponse<FeatureDto>> AddFeatureAsync(Guid product_id, FeatureDto featureDto, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<FeatureDto, BaseErrorResponse>(() => _nortaroApiProxy.AddFeatureAsync(_isvId, product_id, featureDto, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<FeatureDto>> UpdateFeatureAsync(Guid product_id, FeatureDto featureDto)
        {
            return await UpdateFeatureAsync(product_id, featureDto, CancellationToken.None);
        }

        /// <summary>
        /// As with products, no feature id argument is sent, so the DTO alone identifies which
        /// feature is updated within product_id.
        /// </summary>
        public async Task<ApiResponse<FeatureDto>> UpdateFeatureAsync(Guid product_id, FeatureDto featureDto, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<FeatureDto, BaseErrorResponse>(() => _nortaroApiProxy.UpdateFeatureAsync(_isvId, product_id, featureDto, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse> DeleteFeatureAsync(Guid product_id, Guid feature_id)
        {
            return await DeleteFeatureAsync(product_id, feature_id, CancellationToken.None);
        }

        /// <summary>
        /// Returns a bodiless ApiResponse through the single-type-argument ExecuteFunction, the
        /// same shape as every other delete in this class.
        /// </summary>
        public async Task<ApiResponse> DeleteFeatureAsync(Guid product_id, Guid feature_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<BaseErrorResponse>(() => _nortaroApiProxy.DeleteFeatureAsync(_isvId, product_id, feature_id, cancellationToken));
        }


        /// <summary>
        /// Lists a product's limitations; forwards CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<ICollection<LimitationDto>>> GetAllLimitationsAsync(Guid product_id)
        {
            return await GetAllLimitationsAsync(product_id, CancellationToken.None);
        }

        /// <summary>
        /// Same shape as the feature listing: _isvId and product_id go to the proxy, and the result
        /// is an ApiResponse wrapping an ICollection of LimitationDto.
        /// </summary>
        public async Task<ApiResponse<ICollection<LimitationDto>>> GetAllLimitationsAsync(Guid product_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<ICollection<LimitationDto>, BaseErrorResponse>(() => _nortaroApiProxy.GetAllLimitationsAsync(_isvId, product_id, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<LimitationDto>> GetLimitationByIdAsync(Guid product_id, Guid limitation_id)
        {
            return await GetLimitationByIdAsync(product_id, limitation_id, CancellationToken.None);
        }

        /// <summary>
        /// Both ids are Guid, so the compiler cannot catch product_id and limitation_id being
        /// passed in the wrong order.
        /// </summary>
        public async Task<ApiResponse<LimitationDto>> GetLimitationByIdAsync(Guid product_id, Guid limitation_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<LimitationDto, BaseErrorResponse>(() => _nortaroApiProxy.GetLimitationByIdAsync(_isvId, product_id, limitation_id, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<LimitationDto>> AddLimitationAsync(Guid product_id, LimitationDto limitationDto)
        {
            return await AddLimitationAsync(product_id, limitationDto, CancellationToken.None);
        }

        /// <summary>
        /// The DTO is passed through unchanged; product_id picks the product it is added to.
        /// </summary>
        public async Task<ApiResponse<LimitationDto>> AddLimitationAsync(Guid product_id, LimitationDto limitationDto, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<LimitationDto, BaseErrorResponse>(() => _nortaroApiProxy.AddLimitationAsync(_isvId, product_id, limitationDto, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<LimitationDto>> UpdateLimitationAsync(Guid product_id, LimitationDto limitationDto)
        {
            return await UpdateLimitationAsync(product_id, limitationDto, CancellationToken.None);
        }

        /// <summary>
        /// No limitation id argument is sent; the DTO identifies the limitation within product_id.
        /// </summary>
        public async Task<ApiResponse<LimitationDto>> UpdateLimitationAsync(Guid product_id, LimitationDto limitationDto, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<LimitationDto, BaseErrorResponse>(() => _nortaroApiProxy.UpdateLimitationAsync(_isvId, product_id, limitationDto, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse> DeleteLimitationAsync(Guid product_id, Guid limitation_id)
        {
            return await DeleteLimitationAsync(product_id, limitation_id, CancellationToken.None);
        }

        /// <summary>
        /// Sends _isvId, product_id and limitation_id, and returns a bodiless ApiResponse.
        /// </summary>
        public async Task<ApiResponse> DeleteLimitationAsync(Guid product_id, Guid limitation_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<BaseErrorResponse>(() => _nortaroApiProxy.DeleteLimitationAsync(_isvId, product_id, limitation_id, cancellationToken));
        }


        /// <summary>
        /// Lists the constrained variables of a product without cancellation support.
        /// </summary>
        public async Task<ApiResponse<ICollection<ConstrainedVariableDto>>> GetAllConstrainedVariablesAsync(Guid product_id)
        {
            return await GetAllConstrainedVariablesAsync(product_id, CancellationToken.None);
        }

        /// <summary>
        /// Returns ApiResponse&lt;ICollection&lt;ConstrainedVariableDto&gt;&gt;. Constrained
        /// variables use their own proxy methods, separate from the plain variable calls further
        /// down.
        /// </summary>
        public async Task<ApiResponse<ICollection<ConstrainedVariableDto>>> GetAllConstrainedVariablesAsync(Guid product_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<ICollection<ConstrainedVariableDto>, BaseErrorResponse>(() => _nortaroApiProxy.GetAllConstrainedVariablesAsync(_isvId, product_id, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<ConstrainedVariableDto>> GetConstrainedVariableByIdAsync(Guid product_id, Guid variable_id)
        {
            return await GetConstrainedVariableByIdAsync(product_id, variable_id, CancellationToken.None);
        }

        /// <summary>
        /// The parameter is named variable_id, the same name the plain variable methods use, but
        /// here it is sent to the constrained-variable proxy method.
        /// </summary>
        public async Task<ApiResponse<ConstrainedVariableDto>> GetConstrainedVariableByIdAsync(Guid product_id, Guid variable_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<ConstrainedVariableDto, BaseErrorResponse>(() => _nortaroApiProxy.GetConstrainedVariableByIdAsync(_isvId, product_id, variable_id, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<ConstrainedVariableDto>> AddConstrainedVariableAsync(Guid product_id, ConstrainedVariableDto constrainedVariableDto)
        {
            return await AddConstrainedVariableAsync(product_id, constrainedVariableDto, CancellationToken.None);
        }

        /// <summary>
        /// Adds under product_id; the DTO reaches the proxy without any checks in this method.
        /// </summary>
        public async Task<ApiResponse<ConstrainedVariableDto>> AddConstrainedVariableAsync(Guid product_id, ConstrainedVariableDto constrainedVariableDto, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<ConstrainedVariableDto, BaseErrorResponse>(() => _nortaroApiProxy.AddConstrainedVariableAsync(_isvId, product_id, constrainedVariableDto, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<ConstrainedVariableDto>> UpdateConstrainedVariableAsync(Guid product_id, ConstrainedVariableDto constrainedVariableDto)
        {
            return await UpdateConstrainedVariableAsync(product_id, constrainedVariableDto, CancellationToken.None);
        }

        /// <summary>
        /// Identifies the target only through the DTO, since no variable id is passed separately.
        /// </summary>
        public async Task<ApiResponse<ConstrainedVariableDto>> UpdateConstrainedVariableAsync(Guid product_id, ConstrainedVariableDto constrainedVariableDto, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<ConstrainedVariableDto, BaseErrorResponse>(() => _nortaroApiProxy.UpdateConstrainedVariableAsync(_isvId, product_id, constrainedVariableDto, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse> DeleteConstrainedVariableAsync(Guid product_id, Guid variable_id)
        {
            return await DeleteConstrainedVariableAsync(product_id, variable_id, CancellationToken.None);
        }

        /// <summary>
        /// Deletes through the constrained-variable proxy method and returns an ApiResponse without
        /// a body.
        /// </summary>
        public async Task<ApiResponse> DeleteConstrainedVariableAsync(Guid product_id, Guid variable_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<BaseErrorResponse>(() => _nortaroApiProxy.DeleteConstrainedVariableAsync(_isvId, product_id, variable_id, cancellationToken));
        }

        /// <summary>
        /// Lists plain variables; forwards CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<ICollection<VariableDto>>> GetAllVariablesAsync(Guid product_id)
        {
            return await GetAllVariablesAsync(product_id, CancellationToken.None);
        }

        /// <summary>
        /// Calls the plain variable proxy method, not the constrained-variable one, so the two
        /// collections are requested separately.
        /// </summary>
        public async Task<ApiResponse<ICollection<VariableDto>>> GetAllVariablesAsync(Guid product_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<ICollection<VariableDto>, BaseErrorResponse>(() => _nortaroApiProxy.GetAllVariablesAsync(_isvId, product_id, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<VariableDto>> GetVariableByIdAsync(Guid product_id, Guid variable_id)
        {
            return await GetVariableByIdAsync(product_id, variable_id, CancellationToken.None);
        }

        /// <summary>
        /// Fetches a single variable; the arguments follow the fixed order of isv id, product id,
        /// then variable id.
        /// </summary>
        public async Task<ApiResponse<VariableDto>> GetVariableByIdAsync(Guid product_id, Guid variable_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<VariableDto, BaseErrorResponse>(() => _nortaroApiProxy.GetVariableByIdAsync(_isvId, product_id, variable_id, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<VariableDto>> AddVariableAsync(Guid product_id, VariableDto variableDto)
        {
            return await AddVariableAsync(product_id, variableDto, CancellationToken.None);
        }

        /// <summary>
        /// The DTO is handed to the proxy unchanged, with product_id choosing the parent product.
        /// </summary>
        public async Task<ApiResponse<VariableDto>> AddVariableAsync(Guid product_id, VariableDto variableDto, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<VariableDto, BaseErrorResponse>(() => _nortaroApiProxy.AddVariableAsync(_isvId, product_id, variableDto, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<VariableDto>> UpdateVariableAsync(Guid product_id, VariableDto variableDto)
        {
            return await UpdateVariableAsync(product_id, variableDto, CancellationToken.None);
        }

        /// <summary>
        /// The DTO alone names the variable being updated inside product_id.
        /// </summary>
        public async Task<ApiResponse<VariableDto>> UpdateVariableAsync(Guid product_id, VariableDto variableDto, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<VariableDto, BaseErrorResponse>(() => _nortaroApiProxy.UpdateVariableAsync(_isvId, product_id, variableDto, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse> DeleteVariableAsync(Guid product_id, Guid variable_id)
        {
            return await DeleteVariableAsync(product_id, variable_id, CancellationToken.None);
        }

        /// <summary>
        /// Returns a bodiless ApiResponse through the single-type-argument ExecuteFunction.
        /// </summary>
        public async Task<ApiResponse> DeleteVariableAsync(Guid product_id, Guid variable_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<BaseErrorResponse>(() => _nortaroApiProxy.DeleteVariableAsync(_isvId, product_id, variable_id, cancellationToken));
        }

        /// <summary>
        /// Lists a product's email templates with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<ICollection<EmailTemplateDto>>> GetAllEmailTemplatesAsync(Guid product_id)
        {
            return await GetAllEmailTemplatesAsync(product_id, CancellationToken.None);
        }

        /// <summary>
        /// Wraps the proxy's collection of EmailTemplateDto in an ApiResponse, using
        /// BaseErrorResponse as the error type like every other call here.
        /// </summary>
        public async Task<ApiResponse<ICollection<EmailTemplateDto>>> GetAllEmailTemplatesAsync(Guid product_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<ICollection<EmailTemplateDto>, BaseErrorResponse>(() => _nortaroApiProxy.GetAllEmailTemplatesAsync(_isvId, product_id, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<EmailTemplateDto>> GetEmailTemplateByIdAsync(Guid product_id, Guid email_template_id)
        {
            return await GetEmailTemplateByIdAsync(product_id, email_template_id, CancellationToken.None);
        }

        /// <summary>
        /// Sends email_template_id after product_id; both are Guid, so the order is not checked by
        /// the compiler.
        /// </summary>
        public async Task<ApiResponse<EmailTemplateDto>> GetEmailTemplateByIdAsync(Guid product_id, Guid email_template_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<EmailTemplateDto, BaseErrorResponse>(() => _nortaroApiProxy.GetEmailTemplateByIdAsync(_isvId, product_id, email_template_id, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<EmailTemplateDto>> AddEmailTemplateAsync(Guid product_id, EmailTemplateDto emailTemplateDto)
        {
            return await AddEmailTemplateAsync(product_id, emailTemplateDto, CancellationToken.None);
        }

        /// <summary>
        /// Adds the template to product_id; the DTO is passed through as is.
        /// </summary>
        public async Task<ApiResponse<EmailTemplateDto>> AddEmailTemplateAsync(Guid product_id, EmailTemplateDto emailTemplateDto, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<EmailTemplateDto, BaseErrorResponse>(() => _nortaroApiProxy.AddEmailTemplateAsync(_isvId, product_id, emailTemplateDto, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<EmailTemplateDto>> UpdateEmailTemplateAsync(Guid product_id, EmailTemplateDto emailTemplateDto)
        {
            return await UpdateEmailTemplateAsync(product_id, emailTemplateDto, CancellationToken.None);
        }

        /// <summary>
        /// No template id argument is sent; the DTO carries the identity of the template to update.
        /// </summary>
        public async Task<ApiResponse<EmailTemplateDto>> UpdateEmailTemplateAsync(Guid product_id, EmailTemplateDto emailTemplateDto, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<EmailTemplateDto, BaseErrorResponse>(() => _nortaroApiProxy.UpdateEmailTemplateAsync(_isvId, product_id, emailTemplateDto, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse> DeleteEmailTemplateAsync(Guid product_id, Guid email_template_id)
        {
            return await DeleteEmailTemplateAsync(product_id, email_template_id, CancellationToken.None);
        }

        /// <summary>
        /// Deletes by product and template id and returns an ApiResponse without a body.
        /// </summary>
        public async Task<ApiResponse> DeleteEmailTemplateAsync(Guid product_id, Guid email_template_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<BaseErrorResponse>(() => _nortaroApiProxy.DeleteEmailTemplateAsync(_isvId, product_id, email_template_id, cancellationToken));
        }


        /// <summary>
        /// Lists analytical fields without cancellation.
        /// </summary>
        public async Task<ApiResponse<ICollection<AnalyticalFieldDto>>> GetAllAnalyticalFieldsAsync(Guid product_id)
        {
            return await GetAllAnalyticalFieldsAsync(product_id, CancellationToken.None);
        }

        /// <summary>
        /// Same listing pattern: _isvId and product_id go to the proxy, and the result is an
        /// ApiResponse wrapping an ICollection of AnalyticalFieldDto.
        /// </summary>
        public async Task<ApiResponse<ICollection<AnalyticalFieldDto>>> GetAllAnalyticalFieldsAsync(Guid product_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<ICollection<AnalyticalFieldDto>, BaseErrorResponse>(() => _nortaroApiProxy.GetAllAnalyticalFieldsAsync(_isvId, product_id, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<AnalyticalFieldDto>> GetAnalyticalFieldByIdAsync(Guid product_id, Guid analytical_field_id)
        {
            return await GetAnalyticalFieldByIdAsync(product_id, analytical_field_id, CancellationToken.None);
        }

        /// <summary>
        /// Looks up one analytical field by product and field id, in that order.
        /// </summary>
        public async Task<ApiResponse<AnalyticalFieldDto>> GetAnalyticalFieldByIdAsync(Guid product_id, Guid analytical_field_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<AnalyticalFieldDto, BaseErrorResponse>(() => _nortaroApiProxy.GetAnalyticalFieldByIdAsync(_isvId, product_id, analytical_field_id, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<AnalyticalFieldDto>> AddAnalyticalFieldAsync(Guid product_id, AnalyticalFieldDto analyticalFieldDto)
        {
            return await AddAnalyticalFieldAsync(product_id, analyticalFieldDto, CancellationToken.None);
        }

        /// <summary>
        /// The DTO goes to the proxy unchanged, under product_id.
        /// </summary>
        public async Task<ApiResponse<AnalyticalFieldDto>> AddAnalyticalFieldAsync(Guid product_id, AnalyticalFieldDto analyticalFieldDto, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<AnalyticalFieldDto, BaseErrorResponse>(() => _nortaroApiProxy.AddAnalyticalFieldAsync(_isvId, product_id, analyticalFieldDto, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<AnalyticalFieldDto>> UpdateAnalyticalFieldAsync(Guid product_id, AnalyticalFieldDto analyticalFieldDto)
        {
            return await UpdateAnalyticalFieldAsync(product_id, analyticalFieldDto, CancellationToken.None);
        }

        /// <summary>
        /// The DTO alone identifies which analytical field of product_id is updated.
        /// </summary>
        public async Task<ApiResponse<AnalyticalFieldDto>> UpdateAnalyticalFieldAsync(Guid product_id, AnalyticalFieldDto analyticalFieldDto, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<AnalyticalFieldDto, BaseErrorResponse>(() => _nortaroApiProxy.UpdateAnalyticalFieldAsync(_isvId, product_id, analyticalFieldDto, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse> DeleteAnalyticalFieldAsync(Guid product_id, Guid analytical_field_id)
        {
            return await DeleteAnalyticalFieldAsync(product_id, analytical_field_id, CancellationToken.None);
        }

        /// <summary>
        /// Returns a bodiless ApiResponse for the delete.
        /// </summary>
        public async Task<ApiResponse> DeleteAnalyticalFieldAsync(Guid product_id, Guid analytical_field_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<BaseErrorResponse>(() => _nortaroApiProxy.DeleteAnalyticalFieldAsync(_isvId, product_id, analytical_field_id, cancellationToken));
        }


        /// <summary>
        /// Lists usage modules; forwards CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<ICollection<UsageModuleDto>>> GetAllUsageModulesAsync(Guid product_id)
        {
            return await GetAllUsageModulesAsync(product_id, CancellationToken.None);
        }

        /// <summary>
        /// Usage modules and usage features have separate proxy methods. This call returns only the
        /// modules of product_id.
        /// </summary>
        public async Task<ApiResponse<ICollection<UsageModuleDto>>> GetAllUsageModulesAsync(Guid product_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<ICollection<UsageModuleDto>, BaseErrorResponse>(() => _nortaroApiProxy.GetAllUsageModulesAsync(_isvId, product_id, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<UsageModuleDto>> GetUsageModuleByIdAsync(Guid product_id, Guid usage_module_id)
        {
            return await GetUsageModuleByIdAsync(product_id, usage_module_id, CancellationToken.None);
        }

        /// <summary>
        /// The arguments go in the order isv id, product id, usage module id.
        /// </summary>
        public async Task<ApiResponse<UsageModuleDto>> GetUsageModuleByIdAsync(Guid product_id, Guid usage_module_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<UsageModuleDto, BaseErrorResponse>(() => _nortaroApiProxy.GetUsageModuleByIdAsync(_isvId, product_id, usage_module_id, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<UsageModuleDto>> AddUsageModuleAsync(Guid product_id, UsageModuleDto usageModuleDto)
        {
            return await AddUsageModuleAsync(product_id, usageModuleDto, CancellationToken.None);
        }

        /// <summary>
        /// Adds the module to product_id; the DTO is not checked here.
        /// </summary>
        public async Task<ApiResponse<UsageModuleDto>> AddUsageModuleAsync(Guid product_id, UsageModuleDto usageModuleDto, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<UsageModuleDto, BaseErrorResponse>(() => _nortaroApiProxy.AddUsageModuleAsync(_isvId, product_id, usageModuleDto, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<UsageModuleDto>> UpdateUsageModuleAsync(Guid product_id, UsageModuleDto usageModuleDto)
        {
            return await UpdateUsageModuleAsync(product_id, usageModuleDto, CancellationToken.None);
        }

        /// <summary>
        /// The module to update is identified through the DTO, since no module id argument exists.
        /// </summary>
        public async Task<ApiResponse<UsageModuleDto>> UpdateUsageModuleAsync(Guid product_id, UsageModuleDto usageModuleDto, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<UsageModuleDto, BaseErrorResponse>(() => _nortaroApiProxy.UpdateUsageModuleAsync(_isvId, product_id, usageModuleDto, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse> DeleteUsageModuleAsync(Guid product_id, Guid usage_module_id)
        {
            return await DeleteUsageModuleAsync(product_id, usage_module_id, CancellationToken.None);
        }

        /// <summary>
        /// Deletes one module and returns an ApiResponse without a body.
        /// </summary>
        public async Task<ApiResponse> DeleteUsageModuleAsync(Guid product_id, Guid usage_module_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<BaseErrorResponse>(() => _nortaroApiProxy.DeleteUsageModuleAsync(_isvId, product_id, usage_module_id, cancellationToken));
        }

        /// <summary>
        /// Lists usage features without cancellation support.
        /// </summary>
        public async Task<ApiResponse<ICollection<UsageFeatureDto>>> GetAllUsageFeaturesAsync(Guid product_id)
        {
            return await GetAllUsageFeaturesAsync(product_id, CancellationToken.None);
        }

        /// <summary>
        /// Calls the usage-feature proxy method, which is separate from the plain feature listing
        /// near the top of the class.
        /// </summary>
        public async Task<ApiResponse<ICollection<UsageFeatureDto>>> GetAllUsageFeaturesAsync(Guid product_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<ICollection<UsageFeatureDto>, BaseErrorResponse>(() => _nortaroApiProxy.GetAllUsageFeaturesAsync(_isvId, product_id, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<UsageFeatureDto>> GetUsageFeatureByIdAsync(Guid product_id, Guid usage_feature_id)
        {
            return await GetUsageFeatureByIdAsync(product_id, usage_feature_id, CancellationToken.None);
        }

        /// <summary>
        /// Fetches a single usage feature by product id and usage feature id.
        /// </summary>
        public async Task<ApiResponse<UsageFeatureDto>> GetUsageFeatureByIdAsync(Guid product_id, Guid usage_feature_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<UsageFeatureDto, BaseErrorResponse>(() => _nortaroApiProxy.GetUsageFeatureByIdAsync(_isvId, product_id, usage_feature_id, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<UsageFeatureDto>> AddUsageFeatureAsync(Guid product_id, UsageFeatureDto usageFeatureDto)
        {
            return await AddUsageFeatureAsync(product_id, usageFeatureDto, CancellationToken.None);
        }

        /// <summary>
        /// Passes the DTO through to the proxy under product_id.
        /// </summary>
        public async Task<ApiResponse<UsageFeatureDto>> AddUsageFeatureAsync(Guid product_id, UsageFeatureDto usageFeatureDto, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<UsageFeatureDto, BaseErrorResponse>(() => _nortaroApiProxy.AddUsageFeatureAsync(_isvId, product_id, usageFeatureDto, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<UsageFeatureDto>> UpdateUsageFeatureAsync(Guid product_id, UsageFeatureDto usageFeatureDto)
        {
            return await UpdateUsageFeatureAsync(product_id, usageFeatureDto, CancellationToken.None);
        }

        /// <summary>
        /// As with the other updates, the DTO is the only source of the target's identity.
        /// </summary>
        public async Task<ApiResponse<UsageFeatureDto>> UpdateUsageFeatureAsync(Guid product_id, UsageFeatureDto usageFeatureDto, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<UsageFeatureDto, BaseErrorResponse>(() => _nortaroApiProxy.UpdateUsageFeatureAsync(_isvId, product_id, usageFeatureDto, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse> DeleteUsageFeatureAsync(Guid product_id, Guid usage_feature_id)
        {
            return await DeleteUsageFeatureAsync(product_id, usage_feature_id, CancellationToken.None);
        }

        /// <summary>
        /// Returns a bodiless ApiResponse through the single-type-argument ExecuteFunction.
        /// </summary>
        public async Task<ApiResponse> DeleteUsageFeatureAsync(Guid product_id, Guid usage_feature_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<BaseErrorResponse>(() => _nortaroApiProxy.DeleteUsageFeatureAsync(_isvId, product_id, usage_feature_id, cancellationToken));
        }

        /// <summary>
        /// Lists software shipment properties; forwards CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<ICollection<ProductSoftwareShipmentPropertyDto>>> GetAllSoftwareShipmentPropertiesAsync(Guid product_id)
        {
            return await GetAllSoftwareShipmentPropertiesAsync(product_id, CancellationToken.None);
        }

        /// <summary>
        /// The result element type is ProductSoftwareShipmentPropertyDto, the same DTO the add,
        /// update and get calls below use.
        /// </summary>
        public async Task<ApiResponse<ICollection<ProductSoftwareShipmentPropertyDto>>> GetAllSoftwareShipmentPropertiesAsync(Guid product_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<ICollection<ProductSoftwareShipmentPropertyDto>, BaseErrorResponse>(() => _nortaroApiProxy.GetAllSoftwareShipmentPropertiesAsync(_isvId, product_id, cancellationToken));
        }

        /// <summary>
        /// Forwards all three values plus CancellationToken.None; defaultValue may be null or empty
        /// and is not checked here.
        /// </summary>
        public async Task<ApiResponse<ProductSoftwareShipmentPropertyDto>> AddSoftwareShipmentPropertyAsync(Guid product_id, ProductSoftwareShipmentPropertyDto propertyDto, string defaultValue)
        {
            return await AddSoftwareShipmentPropertyAsync(product_id, propertyDto, defaultValue, CancellationToken.None);
        }

        /// <summary>
        /// The proxy takes defaultValue before the DTO, the reverse of this method's parameter
        /// order. The lambda reorders them, so callers keep DTO-then-value while the proxy receives
        /// value-then-DTO.
        /// </summary>
        public async Task<ApiResponse<ProductSoftwareShipmentPropertyDto>> AddSoftwareShipmentPropertyAsync(Guid product_id, ProductSoftwareShipmentPropertyDto propertyDto, string defaultValue, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<ProductSoftwareShipmentPropertyDto, BaseErrorResponse>(() => _nortaroApiProxy.AddSoftwareShipmentPropertyAsync(_isvId, product_id, defaultValue, propertyDto, cancellationToken));
        }

        /// <summary>
        /// Unlike the add call, update takes no default value; it forwards only the product id and
        /// DTO.
        /// </summary>
        public async Task<ApiResponse<ProductSoftwareShipmentPropertyDto>> UpdateSoftwareShipmentPropertyAsync(Guid product_id, ProductSoftwareShipmentPropertyDto propertyDto)
        {
            return await UpdateSoftwareShipmentPropertyAsync(product_id, propertyDto, CancellationToken.None);
        }
        /// <summary>
        /// Sends _isvId, product_id and the DTO. No property id or default value reaches the proxy
        /// on update.
        /// </summary>
        public async Task<ApiResponse<ProductSoftwareShipmentPropertyDto>> UpdateSoftwareShipmentPropertyAsync(Guid product_id, ProductSoftwareShipmentPropertyDto propertyDto, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<ProductSoftwareShipmentPropertyDto, BaseErrorResponse>(() => _nortaroApiProxy.UpdateSoftwareShipmentPropertyAsync(_isvId, product_id, propertyDto, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<ProductSoftwareShipmentPropertyDto>> GetSoftwareShipmentPropertyByIdAsync(Guid product_id, Guid property_id)
        {
            return await GetSoftwareShipmentPropertyByIdAsync(product_id, property_id, CancellationToken.None);
        }

        /// <summary>
        /// Fetches one property by product id and property id, which are both Guid and sent in that
        /// order.
        /// </summary>
        public async Task<ApiResponse<ProductSoftwareShipmentPropertyDto>> GetSoftwareShipmentPropertyByIdAsync(Guid product_id, Guid property_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<ProductSoftwareShipmentPropertyDto, BaseErrorResponse>(() => _nortaroApiProxy.GetSoftwareShipmentPropertyByIdAsync(_isvId, product_id, property_id, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse> DeleteSoftwareShipmentPropertyAsync(Guid product_id, Guid property_id)
        {
            return await DeleteSoftwareShipmentPropertyAsync(product_id, property_id, CancellationToken.None);
        }

        /// <summary>
        /// Deletes one property and returns an ApiResponse without a body.
        /// </summary>
        public async Task<ApiResponse> DeleteSoftwareShipmentPropertyAsync(Guid product_id, Guid property_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<BaseErrorResponse>(() => _nortaroApiProxy.DeleteSoftwareShipmentPropertyAsync(_isvId, product_id, property_id, cancellationToken));
        }

        /// <summary>
        /// Lists software release limitations without cancellation.
        /// </summary>
        public async Task<ApiResponse<ICollection<SoftwareReleaseLimitationDto>>> GetAllSoftwareReleaseLimitationsAsync(Guid product_id)
        {
            return await GetAllSoftwareReleaseLimitationsAsync(product_id, CancellationToken.None);
        }

        /// <summary>
        /// Release limitations sit directly under a product; software shipments are listed per
        /// release limitation further down.
        /// </summary>
        public async Task<ApiResponse<ICollection<SoftwareReleaseLimitationDto>>> GetAllSoftwareReleaseLimitationsAsync(Guid product_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<ICollection<SoftwareReleaseLimitationDto>, BaseErrorResponse>(() => _nortaroApiProxy.GetAllSoftwareReleaseLimitationsAsync(_isvId, product_id, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<SoftwareReleaseLimitationDto>> GetSoftwareReleaseLimitationByIdAsync(Guid product_id, Guid software_release_limitation_id)
        {
            return await GetSoftwareReleaseLimitationByIdAsync(product_id, software_release_limitation_id, CancellationToken.None);
        }

        /// <summary>
        /// Looks up one release limitation by product id and release limitation id.
        /// </summary>
        public async Task<ApiResponse<SoftwareReleaseLimitationDto>> GetSoftwareReleaseLimitationByIdAsync(Guid product_id, Guid software_release_limitation_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<SoftwareReleaseLimitationDto, BaseErrorResponse>(() => _nortaroApiProxy.GetSoftwareReleaseLimitationByIdAsync(_isvId, product_id, software_release_limitation_id, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<SoftwareReleaseLimitationDto>> AddSoftwareReleaseLimitationAsync(Guid product_id, SoftwareReleaseLimitationDto softwareReleaseLimitationDto)
        {
            return await AddSoftwareReleaseLimitationAsync(product_id, softwareReleaseLimitationDto, CancellationToken.None);
        }

        /// <summary>
        /// The DTO is passed unchanged under product_id.
        /// </summary>
        public async Task<ApiResponse<SoftwareReleaseLimitationDto>> AddSoftwareReleaseLimitationAsync(Guid product_id, SoftwareReleaseLimitationDto softwareReleaseLimitationDto, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<SoftwareReleaseLimitationDto, BaseErrorResponse>(() => _nortaroApiProxy.AddSoftwareReleaseLimitationAsync(_isvId, product_id, softwareReleaseLimitationDto, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<SoftwareReleaseLimitationDto>> UpdateSoftwareReleaseLimitationAsync(Guid product_id, SoftwareReleaseLimitationDto softwareReleaseLimitationDto)
        {
            return await UpdateSoftwareReleaseLimitationAsync(product_id, softwareReleaseLimitationDto, CancellationToken.None);
        }

        /// <summary>
        /// The release limitation to update is identified through the DTO, since no id argument is
        /// sent.
        /// </summary>
        public async Task<ApiResponse<SoftwareReleaseLimitationDto>> UpdateSoftwareReleaseLimitationAsync(Guid product_id, SoftwareReleaseLimitationDto softwareReleaseLimitationDto, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<SoftwareReleaseLimitationDto, BaseErrorResponse>(() => _nortaroApiProxy.UpdateSoftwareReleaseLimitationAsync(_isvId, product_id, softwareReleaseLimitationDto, cancellationToken));
        }

        /// <summary>
        /// Takes two release limitation ids besides product_id and forwards them with
        /// CancellationToken.None in the same order.
        /// </summary>
        public async Task<ApiResponse> DeleteSoftwareReleaseLimitationAsync(Guid product_id, Guid software_release_limitation_id, Guid new_software_release_limitation_id)
        {
            return await DeleteSoftwareReleaseLimitationAsync(product_id, software_release_limitation_id, new_software_release_limitation_id, CancellationToken.None);
        }
        /// <summary>
        /// Unlike the other deletes, this one sends a second limitation id,
        /// new_software_release_limitation_id, right after the one being deleted. All three are
        /// Guid, so swapping the two limitation ids compiles but changes the request.
        /// </summary>
        public async Task<ApiResponse> DeleteSoftwareReleaseLimitationAsync(Guid product_id, Guid software_release_limitation_id, Guid new_software_release_limitation_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<BaseErrorResponse>(() => _nortaroApiProxy.DeleteSoftwareReleaseLimitationAsync(_isvId, product_id, software_release_limitation_id, new_software_release_limitation_id, cancellationToken));
        }

        /// <summary>
        /// Lists shipments without cancellation; a release limitation id is required as well as the
        /// product id.
        /// </summary>
        public async Task<ApiResponse<ICollection<SoftwareShipmentDto>>> GetAllSoftwareShipmentsAsync(Guid product_id, Guid software_release_limitation_id)
        {
            return await GetAllSoftwareShipmentsAsync(product_id, software_release_limitation_id, CancellationToken.None);
        }

        /// <summary>
        /// Shipments are nested two levels deep: every shipment call sends product_id and then
        /// software_release_limitation_id after _isvId.
        /// </summary>
        public async Task<ApiResponse<ICollection<SoftwareShipmentDto>>> GetAllSoftwareShipmentsAsync(Guid product_id, Guid software_release_limitation_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<ICollection<SoftwareShipmentDto>, BaseErrorResponse>(() => _nortaroApiProxy.GetAllSoftwareShipmentsAsync(_isvId, product_id, software_release_limitation_id, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<SoftwareShipmentDto>> AddSoftwareShipmentAsync(Guid product_id, Guid software_release_limitation_id, SoftwareShipmentDto softwareShipmentDto)
        {
            return await AddSoftwareShipmentAsync(product_id, software_release_limitation_id, softwareShipmentDto, CancellationToken.None);
        }

        /// <summary>
        /// Adds the shipment under the given product and release limitation; the DTO is passed
        /// through as is.
        /// </summary>
        public async Task<ApiResponse<SoftwareShipmentDto>> AddSoftwareShipmentAsync(Guid product_id, Guid software_release_limitation_id, SoftwareShipmentDto softwareShipmentDto, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<SoftwareShipmentDto, BaseErrorResponse>(() => _nortaroApiProxy.AddSoftwareShipmentAsync(_isvId, product_id, software_release_limitation_id, softwareShipmentDto, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<SoftwareShipmentDto>> UpdateSoftwareShipmentAsync(Guid product_id, Guid software_release_limitation_id, SoftwareShipmentDto softwareShipmentDto)
        {
            return await UpdateSoftwareShipmentAsync(product_id, software_release_limitation_id, softwareShipmentDto, CancellationToken.None);
        }

        /// <summary>
        /// Sends both parent ids but no shipment id, so the DTO identifies the shipment to update.
        /// </summary>
        public async Task<ApiResponse<SoftwareShipmentDto>> UpdateSoftwareShipmentAsync(Guid product_id, Guid software_release_limitation_id, SoftwareShipmentDto softwareShipmentDto, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<SoftwareShipmentDto, BaseErrorResponse>(() => _nortaroApiProxy.UpdateSoftwareShipmentAsync(_isvId, product_id, software_release_limitation_id, softwareShipmentDto, cancellationToken));
        }


        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<SoftwareShipmentDto>> GetSoftwareShipmentByIdAsync(Guid product_id, Guid software_release_limitation_id, Guid software_shipment_id)
        {
            return await GetSoftwareShipmentByIdAsync(product_id, software_release_limitation_id, software_shipment_id, CancellationToken.None);
        }

        /// <summary>
        /// Needs three Guid ids in a fixed order (product, release limitation, shipment); the
        /// compiler cannot detect them being passed in the wrong order.
        /// </summary>
        public async Task<ApiResponse<SoftwareShipmentDto>> GetSoftwareShipmentByIdAsync(Guid product_id, Guid software_release_limitation_id, Guid software_shipment_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<SoftwareShipmentDto, BaseErrorResponse>(() => _nortaroApiProxy.GetSoftwareShipmentByIdAsync(_isvId, product_id, software_release_limitation_id, software_shipment_id, cancellationToken));
        }

        /// <summary>
        /// Forwards to the token overload with CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse> DeleteSoftwareShipmentAsync(Guid product_id, Guid software_release_limitation_id, Guid software_shipment_id)
        {
            return await DeleteSoftwareShipmentAsync(product_id, software_release_limitation_id, software_shipment_id, CancellationToken.None);
        }

        /// <summary>
        /// Deletes by all three ids and returns an ApiResponse without a body.
        /// </summary>
        public async Task<ApiResponse> DeleteSoftwareShipmentAsync(Guid product_id, Guid software_release_limitation_id, Guid software_shipment_id, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<BaseErrorResponse>(() => _nortaroApiProxy.DeleteSoftwareShipmentAsync(_isvId, product_id, software_release_limitation_id, software_shipment_id, cancellationToken));
        }

        /// <summary>
        /// Non-cancellable export; forwards CancellationToken.None.
        /// </summary>
        public async Task<FileResponse> ExportFullProductAsync(Guid product_id)
        {
            return await ExportFullProductAsync(product_id, CancellationToken.None);
        }

        /// <summary>
        /// Calls the proxy directly instead of going through ExecuteFunction. The result is the
        /// proxy's FileResponse with no ApiResponse wrapper, and anything the proxy task throws
        /// reaches the caller unchanged.
        /// </summary>
        public async Task<FileResponse> ExportFullProductAsync(Guid product_id, CancellationToken cancellationToken)
        {
            return await _nortaroApiProxy.ExportFullProductAsync(_isvId, product_id, cancellationToken);
        }

        /// <summary>
        /// Non-cancellable import; forwards CancellationToken.None.
        /// </summary>
        public async Task<ApiResponse<FullProductDto>> ImportProductFromFileAsync(FileParameter product)
        {
            return await ImportProductFromFileAsync(product, CancellationToken.None);
        }

        /// <summary>
        /// Sends only _isvId and the file, with no product id, and the result is typed
        /// FullProductDto. The FileParameter is passed to the proxy as given.
        /// </summary>
        public async Task<ApiResponse<FullProductDto>> ImportProductFromFileAsync(FileParameter product, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<FullProductDto, BaseErrorResponse>(() => _nortaroApiProxy.ImportProductFromFileAsync(_isvId, product, cancellationToken));
        }

        /// <summary>
        /// Writes the token type fully qualified as System.Threading.CancellationToken; it is the
        /// same type as elsewhere in the class, since System.Threading is imported.
        /// </summary>
        public async Task<ApiResponse<ICollection<HistoryDto>>> GetProductHistoryAsync(Guid product_id)
        {
            return await GetProductHistoryAsync(product_id, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// Returns the product's history entries as
        /// ApiResponse&lt;ICollection&lt;HistoryDto&gt;&gt;, using the same ExecuteFunction pattern
        /// as the other listings.
        /// </summary>
        public async Task<ApiResponse<ICollection<HistoryDto>>> GetProductHistoryAsync(Guid product_id, System.Threading.CancellationToken cancellationToken)
        {
            return await ExecuteFunction<ICollection<HistoryDto>, BaseErrorResponse>(() => _nortaroApiProxy.GetProductHistoryAsync(_isvId, product_id, cancellationToken));
        }
    }


}
