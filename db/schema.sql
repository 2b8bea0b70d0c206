-- Tables of IntegracaoSolviVel, for SQL Server.

-- Parameters read by IntegraPedidos (UrlSolviVel, AmbienteProdSolviVel) and kept by ParametrosConfig.
CREATE TABLE dbo.ksParametroConfig (
    parametroId int NOT NULL PRIMARY KEY,
    parametroKey nvarchar(100) NULL,
    parametroValue nvarchar(4000) NULL
);

-- Exchange log written by LogOperacoes; name it in IntegraPedidos.TabelaLog.
CREATE TABLE dbo.ksLogOperacoes (
    DataHora datetime NOT NULL,
    CodPedidoPortal nvarchar(50) NULL,
    Action nvarchar(50) NULL,
    Protocolo nvarchar(50) NULL,
    Request nvarchar(max) NULL,
    Response nvarchar(max) NULL
);
