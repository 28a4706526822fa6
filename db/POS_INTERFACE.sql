-- Per-store interface settings read by PosDBProc.GetInterfaceParam (row = the request's InterfaceId, 808 when it gives none; FDBH = store, or -1 for every store).
-- VAL1 is the PartnerID, VAL2 the MerchantID.
CREATE TABLE POS_INTERFACE (
    ID INTEGER NOT NULL,
    NAME VARCHAR(50),
    APPKEY VARCHAR(200),
    APPSECRET VARCHAR(200),
    URL VARCHAR(200),
    VAL1 VARCHAR(100),
    VAL2 VARCHAR(100),
    FDBH VARCHAR(20) NOT NULL,
    PRIMARY KEY (ID, FDBH)
);
