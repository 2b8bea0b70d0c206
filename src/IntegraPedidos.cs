using System;
using System.Data;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Data.SqlClient;
using System.Text;
using IntegracaoSolviVel.Entity;
using IntegracaoSolviVel.Data;
using IntegracaoSolviVel.Request;
using IntegracaoSolviVel.Result;


namespace IntegracaoSolviVel
{
    /// <summary>
    /// Wraps each portal SOAP operation. Every call reads its URL and environment from the
    /// parameter table, builds the matching envelope, posts it, and unwraps the typed result from
    /// the shared Envelope response type.
    /// </summary>
    public class IntegraPedidos
    {

        /// <summary>
        /// Name of the database table for exchange logs. While it stays empty, GravarLog records
        /// nothing.
        /// </summary>
        public string TabelaLog = "";
        /// <summary>
        /// Order code used for logging by EntregarNfPedido and Protocolo, whose requests carry no
        /// order id. Set it before calling them, or nothing is logged.
        /// </summary>
        public string CodPedidoPortal = "";

        /// <summary>
        /// Trace file path template in which {0} is the date used twice, as folder and file name.
        /// The TRACK setting wins when it is present and non-empty. Otherwise the Track folder next
        /// to the assembly is used, and the "file:\" prefix that CodeBase leaves after
        /// GetDirectoryName is removed.
        /// </summary>
        public static string TRACK = ConfigurationManager.AppSettings["TRACK"] != null ? !string.IsNullOrEmpty(ConfigurationManager.AppSettings["TRACK"].ToString()) ? ConfigurationManager.AppSettings["TRACK"].ToString() + @"\{0}\Track_{0}.txt" : (Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase) + @"\Track\{0}\Track_{0}.txt").Replace("file:" + @"\", string.Empty) : (Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase) + @"\Track\{0}\Track_{0}.txt").Replace("file:" + @"\", string.Empty);
        /// <summary>
        /// Root trace folder, resolved with the same fallback rules as TRACK.
        /// </summary>
        public static string TRACKDIRECTORY = ConfigurationManager.AppSettings["TRACKDIRECTORY"] != null ? !string.IsNullOrEmpty(ConfigurationManager.AppSettings["TRACKDIRECTORY"].ToString()) ? ConfigurationManager.AppSettings["TRACKDIRECTORY"].ToString() : (Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase) + @"\Track").Replace("file:" + @"\", string.Empty) : (Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase) + @"\Track").Replace("file:" + @"\", string.Empty);
        /// <summary>
        /// Per-day trace folder template. {0} receives the same "dd-MM-yyyy" string as TRACK; without
        /// its own setting it is TRACK's folder, so the file always lands inside this folder.
        /// </summary>
        public static string TRACKDIRECTORYDATE = ConfigurationManager.AppSettings["TRACKDIRECTORYDATE"] != null ? !string.IsNullOrEmpty(ConfigurationManager.AppSettings["TRACKDIRECTORYDATE"].ToString()) ? ConfigurationManager.AppSettings["TRACKDIRECTORYDATE"].ToString() + @"\{0}" : TRACK.Remove(TRACK.LastIndexOf('\\')) : TRACK.Remove(TRACK.LastIndexOf('\\'));
        /// <summary>
        /// Appends one text block to the day's trace file. Static members are shared by every
        /// instance.
        /// </summary>
        public static void GravaArquivo(string Arquivo)
        {
            try
            {
                // Both folders are created first because StreamWriter does not create missing
                // directories.
                if (!Directory.Exists(TRACKDIRECTORY))
                    Directory.CreateDirectory(TRACKDIRECTORY);

                // The date is formatted on each call, so a run that spans midnight switches to a
                // new folder and file. The folder is made with this system's separator, since Mono's
                // MONO_IOMAP maps the backslashes of the file's path but not of CreateDirectory's.
                if (!Directory.Exists(string.Format(TRACKDIRECTORYDATE, DateTime.Now.ToString("dd-MM-yyyy"))))
                    Directory.CreateDirectory(string.Format(TRACKDIRECTORYDATE, DateTime.Now.ToString("dd-MM-yyyy")).Replace('\\', Path.DirectorySeparatorChar));

                // Opens in append mode, so each call adds to the file. Encoding.Default is the
                // machine's ANSI code page, so characters outside it may not survive.
                using (StreamWriter sw1 = new StreamWriter(string.Format(TRACK, DateTime.Now.ToString("dd-MM-yyyy")), true, Encoding.Default))
                {
                    // Despite the "Json" label, callers pass XML text.
                    sw1.WriteLine(string.Format("\r\nJson:[{0}]\r\n", Arquivo));
                    sw1.Flush();
                    sw1.Close();
                }
            }
            catch (Exception ex)
            {

                // Any I/O failure is passed to the caller, so a trace write error aborts the
                // surrounding SOAP operation.
                throw ex;
            }
        }

        /// <summary>
        /// Human-readable error message, set only by Logar, AceitarPedido and RecusarPedido. It is
        /// cleared at the start of those calls and left untouched by the others.
        /// </summary>
        public string RetornoErro = "";

        /// <summary>
        /// Accepts an order on the portal. A failure sets RetornoErro and then throws.
        /// </summary>
        public AceitarPedidoResult AceitarPedido(AceitePedidoRequest pPedido)
        {
            RetornoErro = "";
            AceitarPedidoResult oResult = new AceitarPedidoResult();
            try
            {
                // Each call reads the parameter table twice. A missing AmbienteProdSolviVel key
                // yields an empty string, and bool.Parse throws on it.
                string UrlConfig = GetParametroValue("UrlSolviVel").Trim();
                bool AmbienteProdSolviVel = bool.Parse(GetParametroValue("AmbienteProdSolviVel"));

                aceitarPedido ap = new aceitarPedido { aceitePedidoRequest = pPedido };

                EnvelopeAceitarPedido oEnvelopeAceitarPedido = new EnvelopeAceitarPedido(AmbienteProdSolviVel) { body = new ResponseBodyAceitarPedido<aceitarPedido> { aceitarPedido = ap } };

                string XmlRequest = Util.ReturnXMLSoap(oEnvelopeAceitarPedido, true);

                // The fragment after '#' is the SOAPAction and must match the operation in the
                // body.
                string XmlResult = Util.ExecutePostSoap(UrlConfig, XmlRequest, "#aceitarPedido", ContentType.TextXml, Charset.UTF_8);

                Envelope oRetornoSoap = (Envelope)Util.Deserializar(XmlResult, typeof(Envelope));
                // Any missing element in the response path throws NullReferenceException, which
                // the catch rewraps.
                oResult = oRetornoSoap.Body.AceitarPedidoResponse.AceitarPedidoResult;

                // Logged only after a successful parse, so a failed exchange leaves no row.
                GravarLog(pPedido.Id_pedido, "aceitarPedido", oResult.IdProtocolo, XmlRequest, XmlResult);
            }
            catch (Exception ex)
            {
                // Set before the throw so callers that catch can still read a readable message.
                RetornoErro  = "Erro enviando aceite de pedido SolviVel: " + ex.Message;
                throw new Exception(ex.Message + ex.StackTrace);
            }

            return oResult;
        }

        /// <summary>
        /// Authorization lookup. Nothing is logged because no order id is available.
        /// </summary>
        public IntegracaoSolviVel.Result.AutorizacaoResult Autorizacao(AutorizacaoRequest Autorizacao)
        {
            IntegracaoSolviVel.Result.AutorizacaoResult oResult = new IntegracaoSolviVel.Result.AutorizacaoResult();
            try
            {
                string UrlConfig = GetParametroValue("UrlSolviVel").Trim();
                bool AmbienteProdSolviVel = bool.Parse(GetParametroValue("AmbienteProdSolviVel"));

                IntegracaoSolviVel.Entity.Autorizacao aut = new IntegracaoSolviVel.Entity.Autorizacao { AutorizacaoRequest = Autorizacao };

                EnvelopeAutorizacao oEnvelopeAutorizacao = new EnvelopeAutorizacao(AmbienteProdSolviVel) { body = new ResponseBodyAutorizacao<IntegracaoSolviVel.Entity.Autorizacao> { autorizacao = aut } };

                string XmlRequest = Util.ReturnXMLSoap(oEnvelopeAutorizacao, true);

                string XmlResult = Util.ExecutePostSoap(UrlConfig, XmlRequest,"#autorizacao", ContentType.TextXml, Charset.UTF_8);

                Envelope oRetornoSoap = (Envelope)Util.Deserializar(XmlResult, typeof(Envelope));

                oResult = oRetornoSoap.Body.AutorizacaoResponse.AutorizacaoResult;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message+ex.StackTrace);
            }

            return oResult;
        }

        /// <summary>
        /// Confirms delivery of an invoice by its key. The log row is keyed by CodPedidoPortal.
        /// </summary>
        public EntregarNfPedidoResult EntregarNfPedido(EntregarNfPedidoRequest EntregarNfPedido)
        {
            EntregarNfPedidoResult oResult = new EntregarNfPedidoResult();
            try
            {
                string UrlConfig = GetParametroValue("UrlSolviVel").Trim();
                bool AmbienteProdSolviVel = bool.Parse(GetParametroValue("AmbienteProdSolviVel"));

                entregarNfPedido en = new entregarNfPedido { entregarNfPedidoRequest = EntregarNfPedido };

                EnvelopeEntregarNfPedido oEnvelopeEntregarNfPedido = new EnvelopeEntregarNfPedido(AmbienteProdSolviVel) { body = new ResponseBodyEntregarNfPedido<entregarNfPedido> { entregarNfPedido = en } };

                string XmlRequest = Util.ReturnXMLSoap(oEnvelopeEntregarNfPedido, true);

                string XmlResult = Util.ExecutePostSoap(UrlConfig, XmlRequest, "#entregarNfPedido", ContentType.TextXml, Charset.UTF_8);

                Envelope oRetornoSoap = (Envelope)Util.Deserializar(XmlResult, typeof(Envelope));

                oResult = oRetornoSoap.Body.EntregarNfPedidoResponse.EntregarNfPedidoResult;

                //Grava LOG                
                GravarLog(CodPedidoPortal, "entregarNfPedido", oResult.IdProtocolo, XmlRequest, XmlResult);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message + ex.StackTrace);
            }

            return oResult;
        }

        /// <summary>
        /// Sends the invoice XML for an order.
        /// </summary>
        public FaturarPedidoResult FaturarPedido(FaturarPedidoRequest FaturarPedido)
        {
            FaturarPedidoResult oResult = new FaturarPedidoResult();
            try
            {
                string UrlConfig = GetParametroValue("UrlSolviVel").Trim();
                bool AmbienteProdSolviVel = bool.Parse(GetParametroValue("AmbienteProdSolviVel"));

                faturarPedido fp = new faturarPedido { faturarPedidoRequest = FaturarPedido };

                EnvelopeFaturarPedido oEnvelopeFaturarPedido = new EnvelopeFaturarPedido(AmbienteProdSolviVel) { body = new ResponseBodyFaturarPedido<faturarPedido> { faturarPedido = fp } };

                string XmlRequest = Util.ReturnXMLSoap(oEnvelopeFaturarPedido, true);
                // Turns escaped angle brackets back into markup so nf_xml is embedded as XML
                // rather than as text. This also unescapes any other field that contained "<" or
                // ">".
                XmlRequest = XmlRequest.Replace("&lt;", "<").Replace("&gt;", ">");

                string XmlResult = Util.ExecutePostSoap(UrlConfig, XmlRequest, "#faturarPedido", ContentType.TextXml, Charset.UTF_8);

                Envelope oRetornoSoap = (Envelope)Util.Deserializar(XmlResult, typeof(Envelope));

                oResult = oRetornoSoap.Body.FaturarPedidoResponse.FaturarPedidoResult;

                // Grava LOG
                GravarLog(FaturarPedido.id_pedido, "faturarPedido", oResult.IdProtocolo, XmlRequest, XmlResult);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message + ex.StackTrace);
            }

            return oResult;
        }

        /// <summary>
        /// Lists payment methods. The V2 SOAP operation is used.
        /// </summary>
        public FormasPagamentoV2Result FormasPagamento(FormasPagamentoRequest FormaPagamento)
        {
            FormasPagamentoV2Result oResult = new FormasPagamentoV2Result();
            try
            {
                string UrlConfig = GetParametroValue("UrlSolviVel").Trim();
                bool AmbienteProdSolviVel = bool.Parse(GetParametroValue("AmbienteProdSolviVel"));

                formasPagamento fp = new formasPagamento { FormasPagamentoRequest = FormaPagamento };

                EnvelopeFormasPagamento oEnvelopeFormasPagamento = new EnvelopeFormasPagamento(AmbienteProdSolviVel) { body = new ResponseBodyFormasPagamento<formasPagamento> { formasPagamentoV2 = fp } };

                string XmlRequest = Util.ReturnXMLSoap(oEnvelopeFormasPagamento, true);

                string XmlResult = Util.ExecutePostSoap(UrlConfig, XmlRequest, "#formasPagamentoV2", ContentType.TextXml, Charset.UTF_8);

                Envelope oRetornoSoap = (Envelope)Util.Deserializar(XmlResult, typeof(Envelope));
                oResult = oRetornoSoap.Body.formasPagamentoV2Response.formasPagamentoV2Result;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message + ex.StackTrace);
            }

            return oResult;
        }

        /// <summary>
        /// Lists order refusal reasons, whose ids go in RecusarPedidoRequest.idMotivo. Uses the V2
        /// operation.
        /// </summary>
        public MotivosRecusaV2Result MotivosRecusa(MotivosRecusaRequest MotivosRecusa)
        {
            MotivosRecusaV2Result oResult = new MotivosRecusaV2Result();
            try
            {
                string UrlConfig = GetParametroValue("UrlSolviVel").Trim();
                bool AmbienteProdSolviVel = bool.Parse(GetParametroValue("AmbienteProdSolviVel"));

                MotivosRecusaV2 mr = new MotivosRecusaV2 { motivosRecusaRequest = MotivosRecusa };
                EnvelopeMotivoRecusa oEnvelopeMotivoRecusa = new EnvelopeMotivoRecusa(AmbienteProdSolviVel) { body = new ResponseBodyMotivosRecusa<MotivosRecusaV2> { motivosRecusaV2 = mr } };

                string XmlRequest = Util.ReturnXMLSoap(oEnvelopeMotivoRecusa, true);

                string XmlResult = Util.ExecutePostSoap(UrlConfig, XmlRequest, "#motivosRecusaV2", ContentType.TextXml, Charset.UTF_8);

                Envelope oRetornoSoap = (Envelope)Util.Deserializar(XmlResult, typeof(Envelope));
                oResult = oRetornoSoap.Body.motivosRecusaV2Response.MotivosRecusaV2Result;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message + ex.StackTrace);
            }

            return oResult;
        }

        /// <summary>
        /// Sends stock levels for a CNPJ. Nothing is logged.
        /// </summary>
        public InformarEstoqueResult InformarEstoque(InformarEstoqueRequest InformarEstoque)
        {
            InformarEstoqueResult oResult = new InformarEstoqueResult();
            try
            {
                string UrlConfig = GetParametroValue("UrlSolviVel").Trim();
                bool AmbienteProdSolviVel = bool.Parse(GetParametroValue("AmbienteProdSolviVel"));

                informarEstoque ie = new informarEstoque { informarEstoqueRequest = InformarEstoque };

                EnvelopeInformarEstoque oEnvelopeInformarEstoque = new EnvelopeInformarEstoque(AmbienteProdSolviVel) { body = new ResponseBodyInformarEstoque<informarEstoque> { informarEstoque = ie } };

                string XmlRequest = Util.ReturnXMLSoap(oEnvelopeInformarEstoque, true);

                string XmlResult = Util.ExecutePostSoap(UrlConfig, XmlRequest, "#informarEstoque", ContentType.TextXml, Charset.UTF_8);

                Envelope oRetornoSoap = (Envelope)Util.Deserializar(XmlResult, typeof(Envelope));
                oResult = oRetornoSoap.Body.InformarEstoqueResponse.InformarEstoqueResult;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message + ex.StackTrace);
            }

            return oResult;
        }

        /// <summary>
        /// Logs in to the portal. This is the only operation that never throws: failures come back
        /// as status "ERRO", with the message and stack trace in message, and RetornoErro set.
        /// </summary>
        public LogarResult Logar(logarRequest pLogin)
        {
            RetornoErro = "";
            LogarResult oResult = new LogarResult();
            try
            {
                string UrlConfig = GetParametroValue("UrlSolviVel").Trim();
                bool AmbienteProdSolviVel = bool.Parse(GetParametroValue("AmbienteProdSolviVel"));
                Logar log = new Logar { logarRequest = pLogin };

                EnvelopeLogar oEnvelopeLogar = new EnvelopeLogar(AmbienteProdSolviVel) { body = new ResponseBodyLogar<Logar> { logar = log } };

                string XmlRequest = Util.ReturnXMLSoap(oEnvelopeLogar, true);

                string XmlResult = Util.ExecutePostSoap(UrlConfig, XmlRequest, "#logar", ContentType.TextXml, Charset.UTF_8);

                Envelope oRetornoSoap = (Envelope)Util.Deserializar(XmlResult, typeof(Envelope));
                oResult = oRetornoSoap.Body.LogarResponse.LogarResult;
            }
            catch (Exception ex)
            {
                RetornoErro = "Erro acessando servidor SolviVel (login): " + ex.Message;
                oResult.status = "ERRO";
                oResult.message = ex.Message + ex.StackTrace;
            }

            return oResult;
        }

        /// <summary>
        /// Queries a protocol id returned by earlier calls. The protocol id is logged as text.
        /// </summary>
        public ProtocoloResult Protocolo(protocoloRequest Protocolo)
        {
            ProtocoloResult oResult = new ProtocoloResult();
            try
            {
                string UrlConfig = GetParametroValue("UrlSolviVel").Trim();
                bool AmbienteProdSolviVel = bool.Parse(GetParametroValue("AmbienteProdSolviVel"));

                protocolo prot = new protocolo { protocoloRequest = Protocolo };

                EnvelopeProtocolo oEnvelopeProtocolo = new EnvelopeProtocolo(AmbienteProdSolviVel) { body = new ResponseBodyProtocolo<protocolo> { protocolo = prot } };

                string XmlRequest = Util.ReturnXMLSoap(oEnvelopeProtocolo, true);

                string XmlResult = Util.ExecutePostSoap(UrlConfig, XmlRequest, "#protocolo", ContentType.TextXml, Charset.UTF_8);

                Envelope oRetornoSoap = (Envelope)Util.Deserializar(XmlResult, typeof(Envelope));
                oResult = oRetornoSoap.Body.ProtocoloResponse.ProtocoloResult;

                //Grava LOG                
                GravarLog(CodPedidoPortal, "protocolo", Protocolo.idProtocolo.ToString(), XmlRequest, XmlResult);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message + ex.StackTrace);
            }

            return oResult;
        }

        /// <summary>
        /// Fetches pending orders and writes one log row per order, each holding the full request
        /// and response.
        /// </summary>
        public ReceberPedidosResult ReceberPedidos(ReceberPedidosRequest Pedidos)
        {
            ReceberPedidosResult oResult = new ReceberPedidosResult();
            try
            {
                string UrlConfig = GetParametroValue("UrlSolviVel").Trim();
                bool AmbienteProdSolviVel = bool.Parse(GetParametroValue("AmbienteProdSolviVel"));

                receberPedidos rec = new receberPedidos { receberPedidosRequest = Pedidos };

                EnvelopeReceberPedidos oEnvelopeReceberPedidos = new EnvelopeReceberPedidos(AmbienteProdSolviVel) { body = new ResponseBodyReceberPedidos<receberPedidos> { receberPedidos = rec } };

                string XmlRequest = Util.ReturnXMLSoap(oEnvelopeReceberPedidos, true);

                string XmlResult = Util.ExecutePostSoap(UrlConfig, XmlRequest, "#receberPedidos", ContentType.TextXml, Charset.UTF_8);

                Envelope oRetornoSoap = (Envelope)Util.Deserializar(XmlResult, typeof(Envelope));
                oResult = oRetornoSoap.Body.ReceberPedidosResponse.receberPedidosResult;

                
                //Grava LOG
                foreach (var ped in oResult.pedidos.pedido)
                {
                    GravarLog(ped.Cod_pedido.ToString(), "receberPedidos", "", XmlRequest, XmlResult);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message + ex.StackTrace);
            }

            return oResult;
        }

        /// <summary>
        /// Refuses an order. A failure sets RetornoErro and then throws.
        /// </summary>
        public RecusarPedidoResult RecusarPedido(RecusarPedidoRequest RecusarPedido)
        {
            RetornoErro = "";
            RecusarPedidoResult oResult = new RecusarPedidoResult();
            try
            {
                string UrlConfig = GetParametroValue("UrlSolviVel").Trim();
                bool AmbienteProdSolviVel = bool.Parse(GetParametroValue("AmbienteProdSolviVel"));

                recusarPedido rp = new recusarPedido { recusarPedidoRequest = RecusarPedido };

                EnvelopeRecusarPedido oEnvelopeRecusarPedido = new EnvelopeRecusarPedido(AmbienteProdSolviVel) { body = new ResponseBodyRecusarPedido<recusarPedido> { recusarPedido = rp } };

                string XmlRequest = Util.ReturnXMLSoap(oEnvelopeRecusarPedido, true);

                string XmlResult = Util.ExecutePostSoap(UrlConfig, XmlRequest, "#recusarPedido", ContentType.TextXml, Charset.UTF_8);

                Envelope oRetornoSoap = (Envelope)Util.Deserializar(XmlResult, typeof(Envelope));
                oResult = oRetornoSoap.Body.RecusarPedidoResponse.RecusarPedidoResult;

                //Grava LOG                
                GravarLog(RecusarPedido.id_pedido, "recusarPedido", oResult.IdProtocolo, XmlRequest, XmlResult);
            }
            catch (Exception ex)
            {
                RetornoErro = "Erro enviando recusa de pedido SolviVel: " + ex.Message;
                throw new Exception(ex.Message + ex.StackTrace);
            }

            return oResult;
        }

        /// <summary>
        /// Sends a return invoice using the first version of the operation.
        /// </summary>
        public IntegracaoSolviVel.Result.NFReversaResult NFReversa(IntegracaoSolviVel.Request.NFReversaRequest NFReversa)
        {
            IntegracaoSolviVel.Result.NFReversaResult oResult = new IntegracaoSolviVel.Result.NFReversaResult();
            try
            {
                string UrlConfig = GetParametroValue("UrlSolviVel").Trim();
                bool AmbienteProdSolviVel = bool.Parse(GetParametroValue("AmbienteProdSolviVel"));

                EnvelopeNFReversa oEnvelopeNFReversa = new EnvelopeNFReversa(AmbienteProdSolviVel) { body = new ResponseBodyNFReversa<IntegracaoSolviVel.Request.NFReversaRequest> { NFReversa = NFReversa } };

                string XmlRequest = Util.ReturnXMLSoap(oEnvelopeNFReversa, true);

                string XmlResult = Util.ExecutePostSoap(UrlConfig, XmlRequest, "#NFReversa", ContentType.TextXml, Charset.UTF_8);

                Envelope oRetornoSoap = (Envelope)Util.Deserializar(XmlResult, typeof(Envelope));
                oResult = oRetornoSoap.Body.NFReversaResponse.NFReversaResult;
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message+ex.StackTrace);
            }
            
            return oResult;
        }

        /// <summary>
        /// Return invoice, second version. The exchange goes to the trace files instead of the log
        /// table.
        /// </summary>
        public IntegracaoSolviVel.Entity.NfReversaV2Result NFReversaV2(IntegracaoSolviVel.Request.NFReversaV2Request NFReversa)
        {
            IntegracaoSolviVel.Entity.NfReversaV2Result oResult = new IntegracaoSolviVel.Entity.NfReversaV2Result();
            try
            {
                string UrlConfig = GetParametroValue("UrlSolviVel").Trim();
                bool AmbienteProdSolviVel = bool.Parse(GetParametroValue("AmbienteProdSolviVel"));

                EnvelopeNFReversaV2 oEnvelopeNFReversaV2 = new EnvelopeNFReversaV2(AmbienteProdSolviVel) { body = new ResponseBodyNFReversaV2<IntegracaoSolviVel.Request.NFReversaV2Request> { NFReversaV2 = NFReversa } };

                string XmlRequest = Util.ReturnXMLSoap(oEnvelopeNFReversaV2, true);

                // Traced before posting, so the request is recorded even if the post fails.
                GravaArquivo("XML ENVIO " + XmlRequest);

                string XmlResult = Util.ExecutePostSoap(UrlConfig, XmlRequest, "#NFReversaV2", ContentType.TextXml, Charset.UTF_8);

                GravaArquivo("XML Retorno  " + XmlResult);

                Envelope oRetornoSoap = (Envelope)Util.Deserializar(XmlResult, typeof(Envelope));
                oResult = oRetornoSoap.Body.NFReversaV2Response.NFReversaV2Result;
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message + ex.StackTrace);
            }

            return oResult;
        }

        /// <summary>
        /// Reads one value from the parameter table. Returns the empty string when the key has no
        /// row or the table is null. With duplicate keys, the first row wins.
        /// </summary>
        protected string GetParametroValue(string Key)
        {
            string Value = string.Empty;
            try
            {
                ParametrosConfig p = new ParametrosConfig();
                p.parametroKey = Key;
                DataTable Param = p.ListarFiltro();
                if (Param != null)
                {
                    if (Param.Rows.Count > 0)
                    {
                        Value = Param.Rows[0]["parametroValue"].ToString();
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return Value;
        }

        /// <summary>
        /// Writes one exchange row. It returns without writing when the table name or order code is
        /// empty. Its own failures are caught here and never reach the caller.
        /// </summary>
        protected void GravarLog(string pCodPedidoPortal, string pAction, string pProtocolo, string pRequest, string pResponse)
        {
            try
            {
                if (TabelaLog == "" || pCodPedidoPortal == "")
                    return;

                LogOperacoes oLog = new LogOperacoes();
                oLog.TabelaLog = TabelaLog;
                oLog.CodPedidoPortal = pCodPedidoPortal;
                oLog.Action = pAction;
                oLog.Protocolo = pProtocolo;
                oLog.Request = pRequest;
                oLog.Response = pResponse;
                oLog.GravarLog();
            }
            catch (Exception)
            {
            }
        }
    }
}
